/*
 * Gives a physics prop an ID from its starting x and z positions, plays impact sounds and sends
 * damage on collisions. It also saves or restores its transform under keys built from the level
 * name, the save point and that ID. Collisions are ignored for two seconds after Start and with
 * colliders tagged Player or PlayerBox.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rigidBodyObject : MonoBehaviour
{	
	public int damage = 10;
	public AudioClip[] impactSounds;
	public float volume = 1.0f;
	public bool startDelay;
	public bool childPosition;
	public string id;
	public string id2;
	
	public virtual void Awake(){
		// Props that start at equal x and z get the same keys, so their saves overwrite each
		// other. asingID returns only the x part.
		this.id = this.transform.position.x.ToString();
		this.id2 = this.transform.position.z.ToString();
	}
	
    public virtual IEnumerator Start(){
		yield return new WaitForSeconds(2);
		
		this.startDelay = true;
    }
    
    public virtual void Update(){
	}
    
    public virtual void OnCollisionEnter(Collision collision){
		if(this.startDelay && !collision.collider.CompareTag("Player") && !collision.collider.CompareTag("PlayerBox"))
		{
			AudioSource audioSource;
			foreach (ContactPoint contact in collision.contacts)
			{
			 	Debug.DrawRay(contact.point, contact.normal, Color.white);
			 	 if(this.rigidbody != null)
			 	 {
					// A squared speed above 5 is a speed above about 2.24 units per second.
					// ApplyDamage with 100 is then sent to the hit collider once for each contact
					// point.
					if(this.rigidbody.velocity.sqrMagnitude > 5)
					{
		               collision.collider.transform.SendMessage("ApplyDamage", 100, SendMessageOptions.DontRequireReceiver);
					}
				 }
				 
				// A null first clip turns off all impact sounds, even if later entries are set.
				// Otherwise one random clip plays at each contact point, with pitch from 0.7 to
				// 1.3 and volume from 0.6 to 1.0.
				if(this.impactSounds.Length > 0 && this.impactSounds[0])
				{
					audioSource = sceneControll.PlayClipAt(this.impactSounds[Random.Range(0, this.impactSounds.Length)], contact.point);
					audioSource.pitch = Random.Range(0.7f, 1.3f);
					audioSource.volume = Random.Range(0.6f, 1.0f);
				}
			}
		}
    }
	
	public virtual void fcSaveGame(int point){
		
		// Objects with childPosition set are neither saved nor restored by this class.
		if(this.childPosition == false)
		{
			PlayerPrefsX.SetVector3(Application.loadedLevelName+point+this.id+this.id2+"position", this.transform.position);
			PlayerPrefsX.SetQuaternion(Application.loadedLevelName+point+this.id+this.id2+"rotation", this.transform.rotation);
		}
	}
	
	public virtual void fcLoadGame(int point){
		
		if(this.childPosition == false)
		{
			
			// A missing key falls back to the current transform, which leaves the object where it
			// is.
			this.transform.position = PlayerPrefsX.GetVector3(Application.loadedLevelName+point+this.id+this.id2+"position", this.transform.position);
			this.transform.rotation = PlayerPrefsX.GetQuaternion(Application.loadedLevelName+point+this.id+this.id2+"rotation", this.transform.rotation);
		}
	}
	
	public virtual bool fingID(int _id){
		// Compares the stored id text with the integer's string form, so it matches only when x
		// was written as a whole number, for example 5 giving "5".
		return object.Equals(this.id, _id.ToString());
	}
	
	public virtual string asingID(){
		return this.id;
	}
	
	public virtual Transform fcReturTransform(){
		return this.transform;	
	}
}
