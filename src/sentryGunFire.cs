using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class sentryGunFire : MonoBehaviour
{
	public LayerMask mask = -1;
	public float range = 100.0f;
	public float fireRate = 0.05f;
	public float force = 10.0f;
	public float damage = 5.0f;
	public int bulletsPerClip = 500;
	public int clips = 3;

	public RaycastHit hit;
	public int bulletsLeft;
	private float nextFireTime = 0f;
	int m_LastFrameShot = -1;
	public int controllType=0;//0=mouse+keyboard, 1=touch

	public string textureName;
	public Texture textureHit;
	public sceneControll sceneContr;
	public Color hitColor;

	public AudioClip fireSound;
	public AudioClip outAmmo;
	public GUIText ammoInfo;
	public bool firing;
	public Animator animator;

	public bool draw;
	public Transform firePoint;
	public GameObject muzzleFlash;
	public bool playerMouted;

	public Vector3 pointOfShootStart1;
	public GameObject[] startFirePoints;
	public int indexStartFire=0;

	public bool bloodHit=false;

	public string id;
	public string id2;
	public virtual void Awake ()
	{
		// The x and z position strings form the save key, so moving the turret in the scene
		// orphans its saved ammo.
		id = this.transform.position.x.ToString();
		id2 = this.transform.position.z.ToString();

		this.transform.root.BroadcastMessage("assingSceneControll", this.gameObject);//tell SceneControll, this is CurrentWeaponSelected

		sceneContr= this.GetComponent(typeof(sceneControll)) as sceneControll;

		muzzleFlash.renderer.enabled=false;

		bulletsLeft = bulletsPerClip;
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if(playerMouted==true)
		{
			if(firing==true)
				this.transform.Rotate(new Vector3(0,-1,0)*Time.deltaTime*(1000*1.0f));

			hudWeaponsNumbers.hwn.numbersToGUIHUD1(bulletsLeft);
			hudWeaponsNumbers.hwn.numbersToGUIHUD2(clips);

			if(controllType==1)
			{
				if(touchControll.firing==1 && draw==false)
					Fire();
				else
					firing=false;
			}

			if(controllType==0)
			{
				//Fire weapon
				if(Input.GetButton("Fire1") && draw==false)
					Fire();
				else
					firing=false;
			}

			if(firing==false)
			{
				audio.Stop();
				audio.loop=false;
			}
		}
	}

	public virtual void Fire ()
	{
		// An empty clip is swapped at once for a spare one, if any is left.
		if(bulletsLeft == 0 && clips > 0)
		{
			clips--;
			bulletsLeft = bulletsPerClip;
		}

		// The out-of-ammo sound plays only when both the clip and the spare clips are empty.
		if(bulletsLeft == 0 && clips == 0)
		{
			firing=false;
			//play ammo out sound
			audio.clip=outAmmo;
			if(audio.isPlaying == false)
				audio.Play();
			return;
		}

		// If there is more than one bullet between the last and this frame add it.
		if (Time.time - fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;

		// Catch-up loop: a long frame can fire several shots so the fire rate holds at low frame
		// rates, e.g. a 0.05 s rate in a 0.2 s frame gives about four shots.
		while (nextFireTime < Time.time && bulletsLeft != 0)
		{
			//play shoot sound
			firing=true;

				FireOneShot ();

				nextFireTime += fireRate;
		}

		if(firing==true)
		{
			audio.clip=fireSound;
			if(audio.isPlaying == false)
			{
				audio.Play();
				audio.loop=true;
			}
		}
	}

	public virtual void FireOneShot ()
	{
		StartCoroutine(fcMuzzfleFlash());
		bloodHit=false;
		Vector3 direction = firePoint.TransformDirection(Vector3.forward);
		//alternar los inicios de disparo
		if (Physics.Raycast (startFirePoints[indexStartFire].transform.position, direction, out hit, range, mask.value))
		{
			hit.collider.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

			//agregado 20110130 aqui se puede ver que folder esta el material del objecto
			//SceneControl checa si existe alguin tipo de blood decal
			if(hit.transform.renderer!=null)
			{
				// The material name picks the impact effect; with no main texture the name is empty
				// and the default effect is picked.
				textureName=""+hit.transform.renderer.material.mainTexture;
				sceneControll.sc.selectShootMaterialType(textureName);
			}

			//particulas de los impactos
			GameObject bulletHit=Instantiate(sceneControll.sc.shootHitSelected, hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal)) as GameObject;
			// hitIndex 0 is treated as a blood hit: the effect is left unparented and the push
			// force drops from 100x to 15x.
			if(sceneControll.sc.hitIndex!=0)
				bulletHit.transform.parent=hit.transform;
			else
				bloodHit=true;

			// Only gravity-driven rigidbodies are pushed.
			if(hit.rigidbody && hit.rigidbody.useGravity)
			{
				if(bloodHit==true)
					hit.rigidbody.AddForceAtPosition(force * 15 * direction.normalized, hit.point);
				else
					hit.rigidbody.AddForceAtPosition(force * 100 * direction.normalized, hit.point);
			}
		}

		//alternar los inicios de disparo
		indexStartFire++;
		// Cycles through four barrels, so startFirePoints must have at least four entries or the
		// raycast indexes past the array.
		if(indexStartFire>3)
			indexStartFire=0;

		bulletsLeft--;
	}

	//particulas de los disparos
	public virtual IEnumerator fcMuzzfleFlash()
	{
		// Skips flashes that overlap one still showing, so the flash stays visible for about 0.01
		// s.
		if(muzzleFlash.renderer.enabled == false)
		{
			muzzleFlash.renderer.enabled=true;
			muzzleFlash.transform.localEulerAngles=new Vector3(muzzleFlash.transform.localEulerAngles.x,Random.Range(0,180),muzzleFlash.transform.localEulerAngles.z);
			yield return new WaitForSeconds (0.01f);
			muzzleFlash.renderer.enabled=false;
		}
	}

	//Funcion para AI devuleva las balas para calcular el ataque del AI
	public virtual int GetBulletsLeft()
	{
		return bulletsLeft;
	}

	public virtual void setControll (int _controllType)
	{
		controllType=_controllType;
	}

	public virtual void setSceneControll (GameObject _sceneCotroll)
	{
		sceneContr= _sceneCotroll.GetComponent(typeof(sceneControll)) as sceneControll;
	}

	public virtual void fcPlayerMounted (bool _mounted)
	{
		playerMouted=_mounted;
		if(playerMouted==false)
		{
			// This uses a separate name-based key that the checkpoint load never reads.
			PlayerPrefs.SetInt("bulletsLeft"+this.gameObject.name,bulletsLeft);
			// The collider is off while mounted and back on when dismounted.
			this.collider.enabled=true;
			firing=false;
			audio.Stop();
			audio.loop=false;
		}
		if(playerMouted==true)
			this.collider.enabled=false;
	}
	
	//SaveGame
	public virtual void fcSaveGame (int _point)
	{
		// The key joins level, checkpoint and position; if the loaded key is missing, ammo resets
		// to a full clip.
		PlayerPrefs.SetInt(Application.loadedLevelName+_point+id+id2, bulletsLeft);
	}
	
	//LoadGame
	public virtual void fcLoadGame (int _point)
	{
		bulletsLeft = PlayerPrefs.GetInt(Application.loadedLevelName+_point+id+id2, bulletsPerClip);
	}
}
