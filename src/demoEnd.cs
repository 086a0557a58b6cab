/*
 * Ends a demo run: the first Player-tagged collider to enter this trigger writes loading-screen
 * settings to PlayerPrefs and switches to the loadingScreen scene.
 */
using UnityEngine;

[System.Serializable]
public class demoEnd : MonoBehaviour
{
	public bool entered;
	public bool demo;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (this.demo)
		{
			if (other.CompareTag("Player"))
			{
				if (!this.entered)
				{
					// Set first so that any later entries before the scene switch are ignored.
					this.entered = true;
					PlayerPrefs.SetInt("showContinueData", 0);
					PlayerPrefs.SetInt("levelToLoadData", 1);
					Application.LoadLevel("loadingScreen");
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
