using UnityEngine;
using System.Collections;

/// <summary>
/// Walks the player (tagged Player, with its Rigidbody and CapsuleCollider). touchControll hands it
/// the move stick with SetMoveDirection; on PC it reads the Horizontal / Vertical axes and the Jump
/// and Crouch buttons itself.
/// </summary>
[System.Serializable]
public class FPSWalkerTouch : MonoBehaviour
{
	public float speed = 4.0f;
	public float jumpSpeed = 5.0f;
	public float crouchHeight = 1.0f;
	public float standHeight;
	public CapsuleCollider capsule;
	public Vector3 moveDirection;
	public bool grounded;
	public bool playerDead;
	public bool crouched;
	public bool canRise = true;
	public int platformType;

	public AudioClip stepConcrete;
	public AudioClip stepMetal;
	public AudioClip stepWater;
	public AudioClip stepSound;
	public AudioSource stepAudioSource;

	[System.NonSerialized]
	public static FPSWalkerTouch fw;

	public void Awake()
	{
		fw = this;
		platformType = selectPlatform.fcPlatformType();

		capsule = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
		standHeight = capsule.height;

		stepSound = stepConcrete;
		stepAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		stepAudioSource.playOnAwake = false;
	}

	public void Update()
	{
		// Once walking is disabled the walker no longer drives the body.
		if (playerDead) return;

		if (platformType == 0)
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			if (moveDirection.sqrMagnitude > 1) moveDirection.Normalize();

			if (Input.GetButtonDown("Jump")) StartCoroutine(touchJump());
			if (Input.GetButtonDown("Crouch")) touchCrouch();
		}

		// x strafes and z walks in the body's own frame; y keeps falling or jumping.
		Vector3 velocity = transform.TransformDirection(moveDirection) * speed;
		velocity.y = rigidbody.velocity.y;
		rigidbody.velocity = velocity;

		// One step sound after another while walking on the ground.
		if (grounded && moveDirection != Vector3.zero && !stepAudioSource.isPlaying)
		{
			stepAudioSource.clip = stepSound;
			stepAudioSource.Play();
		}
	}

	public void SetMoveDirection(Vector3 _direction)
	{
		moveDirection = _direction;
	}

	public IEnumerator touchJump()
	{
		// grounded is cleared at once, so the next jump waits for detectGrouded to touch the floor
		// again.
		if (grounded && !playerDead)
		{
			grounded = false;

			Vector3 velocity = rigidbody.velocity;
			velocity.y = jumpSpeed;
			rigidbody.velocity = velocity;
		}
		yield break;
	}

	public void touchCrouch()
	{
		// A forced-crouch zone keeps the player down until it is left.
		if (playerDead || (crouched && !canRise)) return;

		crouched = !crouched;

		// The capsule shortens about its centre and the body settles; standing lifts the body so
		// the feet stay on the floor. detectGrouded follows with its crouch point, and it swaps
		// points on every call, so it hears only real changes.
		capsule.height = crouched ? crouchHeight : standHeight;
		if (!crouched) transform.position += Vector3.up * ((standHeight - crouchHeight) / 2);

		if (platformType == 1) crouchButtonPosition.cbp.fcGUICrouch(crouched);
		detectGrouded.dg.setDetectFloorPlayerPoint();
	}

	public void fcForceCrouch(bool _crouch)
	{
		if (crouched != _crouch) touchCrouch();
	}

	public void fcCanPlayerRise(bool _canRise)
	{
		canRise = _canRise;
	}

	public void fcDisableWalk(bool _disable)
	{
		// Sent on death and at the end of the arena or the game: the player is out for good, and
		// detectGrouded leaves grounded as it is. The walk stops where it is; the body still falls.
		playerDead = _disable;
		moveDirection = Vector3.zero;
		rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
	}

	public void fcFreezPlayer()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
	}

	public void fcPlayerStepConcrete()
	{
		stepSound = stepConcrete;
	}

	public void fcPlayerStepMetal()
	{
		stepSound = stepMetal;
	}

	public void fcPlayerStepWater()
	{
		stepSound = stepWater;
	}
}
