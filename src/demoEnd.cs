using System;

[System.Serializable]
public class demoEnd : UnityEngine.MonoBehaviour
{
	public bool entered;
	public bool demo;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (this.demo)
		{
			if (other.CompareTag("Player"))
			{
				// Stops repeated entries from starting the load more than once.
				if (!this.entered)
				{
					this.entered = true;
					// The prefs are written before the load so the loading screen can read them.
					UnityEngine.PlayerPrefs.SetInt("showContinueData", 0);
					UnityEngine.PlayerPrefs.SetInt("levelToLoadData", 1);
					UnityEngine.Application.LoadLevel("loadingScreen");
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
