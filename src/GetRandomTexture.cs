/*
 * Assigns one random entry of textures as this object's material main texture when it wakes.
 */
using UnityEngine;

[System.Serializable]
public class GetRandomTexture : MonoBehaviour
{

	public Texture[] textures;
	public float rndNr;


	public virtual void Awake ()
	{
		// Roll 0.5 with 3 textures gives Ceil(1.5)=2, minus 1, index 1.
		rndNr = Mathf.Max(1, Mathf.Ceil(Random.value * textures.Length));
		rndNr-=1;
		
		renderer.material.mainTexture = textures[(int)rndNr];	
	}

	public virtual void Update ()
	{
	
	}
}
