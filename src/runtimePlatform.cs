/*
 * A behaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class runtimePlatform : MonoBehaviour 
{
	void Start () 
	{

	}
	
	void Update () 
	{
	    
	}
}
