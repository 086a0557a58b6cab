/*
 * Saves and restores one AI character's position and killed flag in PlayerPrefs. Keys join the
 * level name, the save point number and this object's x and z coordinates. setAITransform must
 * supply the transform before saving or loading, and fcAIKilled marks the kill.
 */
using UnityEngine;

[System.Serializable]
public class AIZombieSaveState : MonoBehaviour
{
	public Transform AITransform;
	public int killed;

	public string id;
	public string id2;

	public bool demo2=false;

	public virtual void Awake ()
	{
		// The ids are taken in Awake, before any load moves the transform, so the keys match
		// between saving and loading.
		id = this.transform.position.x.ToString();
		id2 = this.transform.position.z.ToString();
	}
	
	public virtual void Start ()
	{

	}

	public virtual void Update ()
	{

	}

	//SaveGame
	public virtual void fcSaveGame (int _point)
	{
		// Position is stored only while alive.
		if(killed==0)
			PlayerPrefsX.SetVector3(Application.loadedLevelName+_point+id+id2+"position", AITransform.position);
		PlayerPrefs.SetInt(Application.loadedLevelName+_point+id+id2+"killed", killed);
	}
	
	//LoadGame
	public virtual void fcLoadGame (int _point)
	{
		// With no saved entry, the current position is the default, so nothing moves.
		AITransform.position = PlayerPrefsX.GetVector3(Application.loadedLevelName+_point+id+id2+"position", AITransform.position);

		killed = PlayerPrefs.GetInt(Application.loadedLevelName+_point+id+id2+"killed", 0);
		
		// A saved kill removes the object on load.
		if(killed==1)
			UnityEngine.Object.Destroy(this.gameObject);

	}

	public virtual void fcAIKilled()
	{
		killed=1;
		//update the killed zombies counter
		if(demo2==true)
			this.transform.root.BroadcastMessage("fcCountKilledZombie",1);
	}

	//get a referece to the Character Transform
	public virtual void setAITransform (Transform _transform)
	{
		AITransform=_transform;
	}
}
