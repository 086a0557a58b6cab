/*
 * Records placed bombs in fixed parallel arrays and saves and restores them through PlayerPrefsX,
 * using keys made of the level name, the save point and a field name. createdBomb, fcParentedBomb
 * and fcParentGamerObject each fill one slot and advance their own index, so a bomb's data lines
 * up only when all three are called once for it. fcLoadGame runs as a coroutine: it reads the
 * arrays back, finds parent transforms by matching stored IDs to rigidBodyObject components, and
 * creates a clone for each nonzero position. fcSaveGame first refreshes the saved positions from
 * those clones.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bombDynamicContent : MonoBehaviour
{
    public GameObject bombObject;
	/// <summary>
	/// Slots line up with bombInSceneRotation and bombParanted, and a zero vector marks an empty or
	/// destroyed slot.
	/// </summary>
	public Vector3[] bombsInScene;
	public Quaternion[] bombInSceneRotation;
	public int bombIndex = 0;
	public int bombParentIndex = 0;
	public int[] bombParanted;
	
	[System.NonSerialized]
	public static bombDynamicContent bdc;
	
	//gameObjeParentSposition
	public string[] parentObjectID;
	public Transform[] gameObjetParent;
	public int gameObjectIndex = 0;
	public rigidBodyObject[] allRigidBodies;
	
	public GameObject[] bombObjects;
	public int bombObjectsIndex = 0;
	
    public virtual void Start()
	{
		bdc = this;
		// Gathered once, so fcLoadGame can only find parents that existed when Start ran.
		allRigidBodies = FindObjectsOfType(typeof(rigidBodyObject)) as rigidBodyObject[];
	}
    
    public virtual void Update()
	{
	}
    
    public virtual void createdBomb(Vector3 _position, Quaternion _rotation)
	{
		this.bombsInScene[this.bombIndex] = _position;
		this.bombInSceneRotation[this.bombIndex] = _rotation;
		this.bombIndex++;
	}
    
    public virtual void fcParentedBomb(int _parent)
	{
		this.bombParanted[this.bombParentIndex] = _parent;
		this.bombParentIndex++;
	}
    
    public virtual void fcParentGamerObject(Transform _transform)
	{
		if(_transform != null) // ked na neco "padne" bomba, tak to transformuje na transform objektu, na ktoru padla-
		{
			this.gameObjetParent[this.gameObjectIndex] = _transform;
			// The ID is the parent's asingID() text, which fcLoadGame later matches against
			// allRigidBodies to find the parent again.
			this.parentObjectID[this.gameObjectIndex] = (this.gameObjetParent[this.gameObjectIndex].GetComponent(typeof(rigidBodyObject)) as rigidBodyObject).asingID();
			this.gameObjectIndex++;
		}
		else // ked nic, bomba len padla zvisla bez objektu
		{
			this.gameObjetParent[this.gameObjectIndex] = null;
			this.parentObjectID[this.gameObjectIndex] = " ";
			this.gameObjectIndex++;
		}
	}
    
    public virtual void fcSaveGame(int point)
	{
		this.fcUpdatePositionsBombs();
		
		PlayerPrefsX.SetVector3Array(Application.loadedLevelName+point+"bombsInScene", this.bombsInScene);
		PlayerPrefsX.SetQuaternionArray(Application.loadedLevelName+point+"bombInSceneRotation", this.bombInSceneRotation);
		PlayerPrefsX.SetIntArray(Application.loadedLevelName+point+"bombParanted", this.bombParanted);
		
		PlayerPrefsX.SetStringArray(Application.loadedLevelName+point+"parentObjectID", this.parentObjectID);
	}
    
    
    public virtual IEnumerator fcLoadGame(int point){
        for(;;)
        {
			// Restoring starts after one second, and the loop body runs only once because it ends
			// in break.
			yield return new WaitForSeconds(1);
			
			this.bombsInScene = PlayerPrefsX.GetVector3Array(Application.loadedLevelName+point+"bombsInScene", new Vector3(0,0,0), 100);
			this.bombInSceneRotation = PlayerPrefsX.GetQuaternionArray(Application.loadedLevelName+point+"bombInSceneRotation", new Quaternion(0,0,0,0), 100);
			this.bombParanted = PlayerPrefsX.GetIntArray(Application.loadedLevelName+point+"bombParanted", 0, 100);
			
			this.parentObjectID = PlayerPrefsX.GetStringArray(Application.loadedLevelName+point+"parentObjectID", string.Empty, 100);
			
			for(int i=0;i<this.parentObjectID.Length;i++) // zoberie tranform objektu z parentObjectID[i]
			{
				if(this.parentObjectID[i] != null)
				{
					for(int k=0;k<this.allRigidBodies.Length;k++)
					{
						if(this.parentObjectID[i] == this.allRigidBodies[k].asingID())
						{
							this.gameObjetParent[i] = this.allRigidBodies[k].fcReturTransform();
						}
					}
				}	
			}
			
			
			for(int n=0;n<this.bombsInScene.Length;n++)
			{
				// Zero is the empty marker, so a bomb saved exactly at the world origin is not
				// recreated.
				if(this.bombsInScene[n] != Vector3.zero)
				{					
					GameObject clone = (GameObject)Instantiate(this.bombObject, this.bombsInScene[n], this.bombInSceneRotation[n]);
					this.bombObjects[n] =  clone;
					
					// zisti, vytvori bomby , zparentuje ju - ak ima z parentom, inak zparentuje na seba
					if(this.bombParanted[n] == 1) // ak bola nalepena
					{
						clone.transform.parent = this.gameObjetParent[n].transform;
					}
					else // inak ju parentni na seba
					{
						clone.transform.parent = this.gameObject.transform;
					}
					
					clone.SendMessage("fcLoadBomb");
					
					// Each bomb keeps its saved slot; all write indices are moved past the last
					// restored one, so bombs placed afterwards don't overwrite them.
					this.bombObjectsIndex = n + 1;
					// For example, restored slots 0 and 3 leave all four indices at 4, with slots
					// 1 and 2 left empty.
					this.bombIndex = this.bombObjectsIndex;
					this.bombParentIndex =  this.bombObjectsIndex;
					this.gameObjectIndex =  this.bombObjectsIndex;
				}
			}
			break;
		}
    }
	
	public virtual void fcUpdatePositionsBombs()
	{		
		for(int i=0;i<this.bombsInScene.Length;i++)
		{
			// A bomb whose bompObject reports fcIsDestroyed() == 1 has its slot zeroed here, so
			// the save drops it.
			if(this.bombObjects[i] != null && (this.bombObjects[i].GetComponent(typeof(bompObject)) as bompObject).fcIsDestroyed() == 1)
			{
				this.bombsInScene[i] = Vector3.zero;
			}
			
			if(this.bombsInScene[i] != Vector3.zero)
			{
				// Live slots take the clone's current transform, so a bomb that moved with its
				// parent is saved where it is now.
				this.bombsInScene[i] = this.bombObjects[i].transform.position;
				this.bombInSceneRotation[i] = this.bombObjects[i].transform.rotation;
			}
		}
	}
    
}
