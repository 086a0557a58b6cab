using UnityEngine;
using System.Collections;

[System.Serializable]
public class shotgun : MonoBehaviour
{
	// Public
	public LayerMask mask = -1;
	public bool inReload;
	public float range = 100;
	public float fireRate = 0.05F;
	public float force = 10;
	public float damage = 5;
	public int bulletsPerClip = 40;
	public float reloadTime = 0.5F;
	public RaycastHit hit;
	
	// Privates
	private float nextFireTime;
	private int m_LastFrameShot = -1;
	
	// sounds 
	public AudioClip fireSound, reloadSound, outAmmo;

	// bullets
	public GUIText ammoInfo;

	public bool firing;

	public Animator animator;
	public bool draw;
	public bool bloodHit;

	//Muzzle
	public GameObject muzzleFlash;
	public GameObject muzzleFlashSecond;
	
	// gameObject
	public SkinnedMeshRenderer akObject;
	
	// fire when end reload but dont end fire
	public bool wasInFiring;
	public bool inOutOfAmmo;
	
	// randomness
	public Transform shotDirection;
	public Transform shotPosition;
	public Vector2 originalshotPosition;
	
	// new sound fire FU NGUI
	public AudioSource fireAudioSource;
	
	// materialType and hit color
	public string textureName;
	public Texture textureHit;
	public Color hitColor;
	 
	// camer
	public Transform cam;
		
	/// <summary>
	/// Stores the aim point's resting x and y, which shellFire restores after each pellet's random
	/// offset. The shot gets its own AudioSource, so firing does not replace the reload or empty
	/// clip on the main audio.
	/// </summary>
	public virtual void Awake ()
	{
		// Get Animator Component
		animator = (Animator)gameObject.GetComponent(typeof(Animator));
		
		originalshotPosition.x = shotPosition.localPosition.x;
		originalshotPosition.y = shotPosition.localPosition.y;
		
		fireAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		fireAudioSource.playOnAwake = false;
		fireAudioSource.clip = fireSound;
		
	}
	
	public virtual void OnEnable ()
	{
		// 0 = PC 1= Android
		controllType = sceneControll.platformType;
		
		// init animator during other weapon beeing show;
		animator = (Animator)gameObject.GetComponent(typeof(Animator));
		
		// Update HUD
		if (hudWeaponsNumbers.hwn != null)
		{
			hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.shotgunBulletsleft);
			hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.shotgunClip);
		}
				
		// hide mesh until shortly after the weapon is shown
		akObject.enabled = false;
		StartCoroutine(showMesh());
		
		
		// draw status
		animator.SetBool("Draw", true);
		// endDraw keeps draw true for 1.6 s, and Update does not fire while draw is true.
		StartCoroutine(endDraw());
		
		// fire when you change weapon
		wasInFiring = false;		
		// a reload wait cut short by a weapon change ends here, so the shotgun fires and reloads again
		inReload = false;
	}
	
	public virtual IEnumerator showMesh()
	{
		yield return new WaitForSeconds(0.1F);
		akObject.enabled = true;
	}
	
	public virtual IEnumerator endDraw()
	{
		// Set Draw
		draw = true;
	
		yield return new WaitForSeconds(0.8F);
		animator.SetBool("Draw", false);
		
		yield return new WaitForSeconds(0.8F);
		// Reset draw
		draw = false;
	}
	
	//init
	public int controllType;
	
	public virtual void Update ()
	{			
		// 1 = Android Input.Fire
		if(controllType == 1)
		{
			//touchControll
			if(touchControll.firing == 1 && !draw && !inReload)
				Fire();
			else firing = false;
			
			//Set Animation
			animator.SetBool("Fire", firing);
	
			// Send Weapon Status
			weaponManager.wm.fcIsFiring(firing);
		}
		
		// 0 = MPC Input.Fire1
		if(controllType == 0)
		{
			// A timeScale of 0 means the game is paused, so the button is ignored then.
			if ( Input.GetButton("Fire1") && !draw && Time.timeScale != 0 && !inReload)
				Fire();
			else firing = false;
			
			//Set Animation
			animator.SetBool("Fire", firing);
		}
	}

	/// <summary>
	/// Delays the empty click by 0.3 s after a burst. inOutOfAmmo stops Fire from playing a second
	/// click meanwhile, and clearing wasInFiring makes later presses click at once.
	/// </summary>
	public virtual IEnumerator OutOfAmmo()
	{
		wasInFiring = false;
		inOutOfAmmo = true;
		yield return new WaitForSeconds(0.3F);
		firing = false;
		audio.clip = outAmmo;
		if(!audio.isPlaying)
			audio.Play();
		inOutOfAmmo = false;
	}
	
	/// <summary>
	/// Sets inReload at once, so Fire starts no other reload during the 0.3 s before Reload runs.
	/// </summary>
	public virtual IEnumerator fireWaitForReload()
	{
		firing = false;
		inReload = true;
			
		yield return new WaitForSeconds(0.3F);
		StartCoroutine(Reload());
	}
	
	public virtual void Fire ()
	{
		// if no bullet&& clip > o
		if(weaponManager.wm.shotgunBulletsleft == 0 && weaponManager.wm.shotgunClip > 0 && !inReload)
		{
			if(!wasInFiring)
			{
				// if no was not firing reload normaly
				StartCoroutine(Reload());
			}
			else // fire when you was firing and start reload
			{
				//wait for firerate time then reload
				StartCoroutine(fireWaitForReload());
			}
		}
		
		if(weaponManager.wm.shotgunBulletsleft == 0 && weaponManager.wm.shotgunClip == 0)
		{
			firing = false;
			
			if(!audio.isPlaying)
			{
				if(wasInFiring)
					StartCoroutine(OutOfAmmo());	
				else if(!inOutOfAmmo)
				{
					audio.clip = outAmmo;
					if(!audio.isPlaying)
						audio.Play();
				return;
				}
			}
		}
	
		// After a pause longer than fireRate, the schedule restarts one frame back, so one shot
		// fires instead of a catch-up burst. While the trigger is held, shots follow frame time: a
		// 0.1 s frame at fireRate 0.05 fires two.
		if(Time.time - fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;
	
		// Stops as soon as the magazine is empty, even within a frame.
		while(nextFireTime < Time.time && weaponManager.wm.shotgunBulletsleft != 0)
		{
			FireOneShot();
			nextFireTime += fireRate;
		}
	}
	
	/// <summary>
	/// One shot is ten pellets, one flash, one sound and one shell from the magazine, so up to 10 ×
	/// damage (50 by default) per shot.
	/// </summary>
	public virtual void FireOneShot ()
	{
		// Muzzle
		StartCoroutine(fcMuzzfleFlash());
		
		for (int i=0; i < 10; i++) 
		{
			shellFire();
		}
		
		// Register the frame of this shot
		m_LastFrameShot = Time.frameCount;
		fireAudioSource.Play();
		weaponManager.wm.shotgunBulletsleft -= 1;
		
		// Update HUD
		hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.shotgunBulletsleft);
		hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.shotgunClip);
	}
	
	public virtual void shellFire ()
	{
		firing = true;
		bloodHit = false;
		
		// fire when end reload but dont end fire
		wasInFiring = true;
		
		Vector3 shotVector;
		
		// Each pellet nudges the aim point by up to 0.4 units on local x and y. It then casts from
		// the camera along the line from shotDirection to the nudged point.
		float spreadX = Random.Range(-0.4F, 0.4F);
		float spreadY = Random.Range(-0.4F, 0.4F);
		
		// Set Position
		Vector3 spreadPosition = shotPosition.localPosition;
		spreadPosition.y += spreadY;
		spreadPosition.x += spreadX;
		shotPosition.localPosition = spreadPosition;
		shotVector = (shotPosition.position - shotDirection.position);
		
		// Raycast
		if (Physics.Raycast( cam.transform.position, shotVector, out hit, range, mask.value)) 
		{
			// Colliders without an ApplyDamage receiver are passed over without error.
			hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			
			if(hit.transform.renderer != null)
			{
				// A hit object without a renderer selects no new material type before the effect
				// is spawned; a material with no texture selects the default one.
				textureName = "" + hit.transform.renderer.material.mainTexture;
				sceneControll.sc.selectShootMaterialType(textureName);
			}
	
			// Setup the rotation of the new bullet hole  decal so that its z axis is facing away from the wall the raycast hit.
			GameObject hitEffect = (GameObject)Instantiate(sceneControll.sc.shootHitSelected, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
			
			// Set blood as parent
			if(sceneControll.sc.hitIndex != 0)
				hitEffect.transform.parent = hit.transform;
			else
				bloodHit = true;
				
			// Hit Physics
			if(hit.rigidbody && hit.rigidbody.useGravity)
			{	
				// Blood hits push with force × 15 and other hits with force × 100. At force 10
				// that is 150 against 1000.
				if(bloodHit)
					hit.rigidbody.AddForceAtPosition(force * 15 * shotVector.normalized, hit.point);
				else
					hit.rigidbody.AddForceAtPosition(force * 100 * shotVector.normalized, hit.point);
			}
			
		}
		
	
		// Reset Position
		Vector3 resetPosition = shotPosition.localPosition;
		// Restores only x and y, the two axes the spread changed.
		resetPosition.x = originalshotPosition.x;
		resetPosition.y = originalshotPosition.y;
		shotPosition.localPosition = resetPosition;
	}
	
	// Reload
	public virtual IEnumerator Reload()
	{
		// Runs only with spare clips and a magazine that is not full.
		if(weaponManager.wm.shotgunClip != 0 &&  weaponManager.wm.shotgunBulletsleft != bulletsPerClip)
		{	
			//Stop fire
			firing = false;	
			
			// Play animation
			animator.SetBool("Reload", true);
			
			// Play Audio
			audio.clip = reloadSound;
			audio.Play();
			
			// Set InReload Bool
			inReload = true;
			
			// Send Weapon Status
			SendMessageUpwards("fcIsReolading", inReload);
					
			// Wait for reload
			yield return new WaitForSeconds(reloadTime - 0.35F);
			
			//UpdateBullets
			if(weaponManager.wm.shotgunClip > 0)
			{
				// Each reload takes two from the clip count and refills the magazine to
				// bulletsPerClip, whatever was left in it.
				weaponManager.wm.shotgunClip -= 2;
				weaponManager.wm.shotgunBulletsleft = bulletsPerClip;
			}
		
			// Set reload bool to false
			animator.SetBool("Reload", false);
			// The two waits add up to reloadTime: 0.15 s plus 0.35 s at the default 0.5 s.
			yield return new WaitForSeconds(0.35F);
				
			// Set InReload Bool
			inReload = false;
			
			// Send Weapon Status
			SendMessageUpwards("fcIsReolading", inReload);
			
			// Update HUD
			hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.shotgunBulletsleft);
			hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.shotgunClip);
		}
	}
	
	// Muzzle
	public virtual IEnumerator fcMuzzfleFlash()
	{
		// Skipped while a flash is still showing. The count is read before FireOneShot decrements
		// it, so muzzleFlash shows when two shells were loaded before this shot.
		if(!muzzleFlash.renderer.enabled)
		{
			//Random Muzzle
			if(weaponManager.wm.shotgunBulletsleft == 2)
				muzzleFlash.renderer.enabled = true;
			else
				muzzleFlashSecond.renderer.enabled = true;
			
			// Only muzzleFlash is spun, by a random 0–180 degrees about y.
			muzzleFlash.transform.localEulerAngles = new Vector3(muzzleFlash.transform.localEulerAngles.x, Random.Range(0, 180), muzzleFlash.transform.localEulerAngles.z);
			yield return new WaitForSeconds(0.01F);
			muzzleFlash.renderer.enabled = false;
			muzzleFlashSecond.renderer.enabled = false;
		}
	}
	
}
