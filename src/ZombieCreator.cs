/*
 * Spawns random prefabs from createThis near this object: one every 0.2 seconds after the first
 * countdown, plus nine at once whenever space is pressed. Timed spawns land on a ten-unit band
 * along x. Burst spawns also spread up to thirteen units along z. createThis must hold at least
 * one prefab.
 */
using UnityEngine;
 
[System.Serializable]
public class ZombieCreator : MonoBehaviour {
 
/// <summary>
/// Seconds until the next timed spawn; its starting value only delays the first one.
/// </summary>
public float CD = 1;
public GameObject[] createThis;

public float rndNr;
 
public void Update (){
      CD -= Time.deltaTime;
      if (CD < 0)
      {
      // Picks a 1-based slot: with three prefabs, Random.value 0.5 gives Ceil(1.5) = 2, and Max
      // lifts a 0 result to 1.
      rndNr = Mathf.Max(1, Mathf.Ceil(Random.value * createThis.Length));
      // Shift to 0-based, so 2 becomes index 1.
      rndNr = rndNr-1;
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z), transform.rotation);
   // Reset rather than added, so any overshoot from a long frame is dropped.
   CD = 0.2f;
     }
     
    if (Input.GetKeyDown("space"))
        {
      // All nine burst spawns below reuse this single pick.
      rndNr = Mathf.Max(1, Mathf.Ceil(Random.value * createThis.Length));
      rndNr = rndNr-1;
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
       	Instantiate (createThis[(int)rndNr], new Vector3(transform.position.x-5+Random.value*10, transform.position.y, transform.position.z+Random.value*13), transform.rotation);
   
     }
}

}
