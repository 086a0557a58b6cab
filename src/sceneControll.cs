/*
 * Sets up the scene at load and offers shared helpers to other objects. Awake stores the instance
 * in the static sc and applies quality settings from PlayerPrefs. It then broadcasts itself and
 * the desktop-or-mobile platform type down the root hierarchy, and picks a saved spawn point
 * index. Start places the player at that point, or at testSpawnPoint when one is set, waits one
 * second and broadcasts fcLoadGame with the same index. The other helpers choose a hit effect by
 * texture name, play one-shot sounds and swap a zombie for a posed ragdoll.
 */
using UnityEngine;
using System.Collections;

public class sceneControll : MonoBehaviour {
	
	public Camera cameraMain;
	
	public GameObject[] shootHitsList;
	public GameObject shootHitSelected;
	public AIZombieV2[] enemies;
	public Transform playerPrefab;
	public Transform[] pointToSpawPlayer;
	public int spwanPointToLoad;
	public FastBloom fastBloomScript;
	public CameraMotionBlur cameraBlurScript;
	public static int platformType;
	public static sceneControll sc;
	public int pointToLoad;
	public int continuePlay = 1;
	public int hitIndex = 1;
	
	public Transform testSpawnPoint;// A probar ZOMBIES
	
	public GameObject[] zombieRagddols;
	
	void Awake()
 	{  
 	    sc = this;
 	    // ---- SCREEN SETTINGS ----
	    Screen.orientation = ScreenOrientation.LandscapeLeft;
	    Screen.sleepTimeout = SleepTimeout.NeverSleep;
	    //-----
	    fcQualitySettings();
	    transform.root.BroadcastMessage("setSceneControll", gameObject, SendMessageOptions.DontRequireReceiver);
 	    platformType = selectPlatform.fcPlatformType();
 	    
 	    // A continuePlayData of 1 reads the Actual position key; any other value, including the
 	    // default 0, reads DataSavePositionPointPlayer.
 	    continuePlay = PlayerPrefs.GetInt("continuePlayData",0);
 	    if(continuePlay==1){pointToLoad = PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer",0);}
 	    else {pointToLoad = PlayerPrefs.GetInt("DataSavePositionPointPlayer",0);}
 	    spwanPointToLoad = pointToLoad;
 	    // Unlike the first broadcast, this one uses the default RequireReceiver option, so Unity
 	    // logs an error if no object below the root has setControll.
 	    transform.root.BroadcastMessage("setControll",platformType);
 	    
	}
	
	IEnumerator Start () 
	{
	    if (testSpawnPoint==null)
	    {
	    playerPrefab.position = pointToSpawPlayer[spwanPointToLoad].transform.position;
	    }
	    else
	    {playerPrefab.position= testSpawnPoint.position;}
	    
	    // fcLoadGame goes out one second after the player is placed, and it carries pointToLoad
	    // even when testSpawnPoint was used.
	    yield return new WaitForSeconds(1.0f);	
	    transform.root.BroadcastMessage("fcLoadGame",pointToLoad);
	}
	
	void Update () 
	{
	    
	}
	
	public void fcWarnedNearAI(){}
	public void fcSetUpiOSQuality(){}
	
	public static AudioSource PlayClipAt(AudioClip clip, Vector3 pos)
	{
		GameObject tempGo = new GameObject("TempAudio"); // create the temp object
		tempGo.transform.position = pos; // set its position
		AudioSource aSource = tempGo.AddComponent(typeof(AudioSource)) as AudioSource; // add an audio source
		aSource.clip = clip; // define the clip
		// set other aSource properties here, if desired
		aSource.Play(); // start the sound
		Destroy(tempGo, clip.length); // destroy object after clip duration (this will work planely if not set to loop)
		return aSource; // return the AudioSource reference
	}
	
	/// <summary>
	/// Repeats the two broadcasts from Awake, but neither one requires a receiver.
	/// </summary>
	public void assingSceneControll(){
	transform.root.BroadcastMessage("setSceneControll", gameObject, SendMessageOptions.DontRequireReceiver);
	transform.root.BroadcastMessage("setControll", platformType, SendMessageOptions.DontRequireReceiver);
	}
	
	// picks the hit effect whose name the hit texture's name contains; none found gives slot 1
	public void selectShootMaterialType(string _textureName)
	{
	hitIndex = 1;
	for(int i=0;i<shootHitsList.Length;i++)
	{
		// The first match wins, so a short name listed earlier can take a texture meant for a
		// longer name that contains it.
		if(_textureName.Contains(shootHitsList[i].name)){hitIndex = i; break;}
	}
	shootHitSelected = shootHitsList[hitIndex];
	}
	
	public void fcQualitySettings ()
	{
		cameraMain.farClipPlane =  (float)PlayerPrefs.GetInt("cameraDrawDistanceData",100); // TEST AT FIRST TIME OPEN THE GAME
	    int hdrOn = PlayerPrefs.GetInt("hdrData",0); // TEST AT FIRST TIME OPEN THE GAME de 1 active
	    if(hdrOn==1){cameraMain.hdr = true;}
	    else {cameraMain.hdr = false;}
	    
	    int bloomOn = PlayerPrefs.GetInt("bloomData",0);
	    if(bloomOn==1) // ACTIVE
	    {
		}
		
		int fogOn = PlayerPrefs.GetInt("fogData",0);
		if(fogOn==1){RenderSettings.fog = true;}
	    else {RenderSettings.fog=false;}
	    
	    int cameraBlur = PlayerPrefs.GetInt("cameraBlurData",0);
	    if(cameraBlur==1)
	    {
		}
	}
	
	public void spawnRagdoll(string _zombie, Texture _texture,Transform _tran)
	{
	int ragdollIndex=0;
	if(_zombie=="gi"){ragdollIndex = 0;}
	else if(_zombie=="so"){ragdollIndex = 1;}
	else if(_zombie=="fa"){ragdollIndex = 2;}
	else if(_zombie=="fe"){ragdollIndex = 3;}
	else {ragdollIndex = 4;}
	// The ragdoll is created at _tran, and its same-named bones are then posed to match; any
	// _zombie code not listed uses index 4.
	Transform RagdollZombie = (Transform) Instantiate (zombieRagddols[ragdollIndex].transform, _tran.position,_tran.rotation);
	RagdollZombie.BroadcastMessage("fcRagdollSetTexture", _texture);
	CopyTransformsRecurse(_tran, RagdollZombie);
	}

    /// <summary>
    /// Children are matched by name only against direct children of src, so a dst child with no
    /// same-named partner keeps its pose and its subtree is skipped.
    /// </summary>
    public static void CopyTransformsRecurse (Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		foreach(Transform child1 in dst)
		{
			Transform child2 = src.Find(child1.name);
			if (child2) {
				CopyTransformsRecurse(child2, child1);
			}
		}
	}


}
