/*
 * Runs a wandering zombie as a timed random state machine. Start spawns one random model from
 * createThis and parents it here. When stateChangerCD runs out, Update rolls the next zombieState
 * from weighted buckets of the current one. Every frame, Update also moves this transform and
 * cross-fades the matching animation on the model. OnTriggerEnter interrupts from outside: barrier
 * contact starts an attack, and explo contact starts a hit or fallBack.
 */
using UnityEngine;

[System.Serializable]
public class ZombieBasicBehavior : MonoBehaviour
{
	/// <summary>
	/// State codes: 0 idle, 1 shamble, 2 walk, 3 fallToFace, 4 beginToCrawl, 5 crawl, 6 standUp, 7
	/// fallBack, 8 and 9 hits, 10 and 11 attacks, 12 run.
	/// </summary>
	public int zombieState;
	public int newZombieState;
	
	public float stateChangerCD;
	
	public float rndNr;
	
	public BoxCollider myBoxCollider;
	
	public GameObject blood;
	
	// XP
	public int HP = 3;
	/// <summary>
	/// Seconds during which further explo contacts deal no damage; Update counts it down only while
	/// positive.
	/// </summary>
	public float HPCD;
	
	public GameObject Zombie;
	
	public GameObject[] createThis;
	
	public virtual void Start ()
	{
		stateChangerCD = 3.0F;
		
		zombieState = 2;
		
		
		// The roll is ceiled, floored at 1, then reduced by 1, giving an index from 0 to Length-1;
		// 4 prefabs and a roll of 0.6 give Ceil(2.4)=3, index 2.
		rndNr = Mathf.Max(1, Mathf.Ceil(Random.value * createThis.Length));
		rndNr-=1;
	
		Zombie= (GameObject)Instantiate(createThis[(int) rndNr],transform.position, transform.rotation);
		
		// Parent
		Zombie.transform.parent = transform;	
	}
	
	public virtual void Update ()
	{
		
		if(HPCD > 0)
			HPCD = HPCD - Time.deltaTime;
		
		stateChangerCD -= Time.deltaTime;
		
		if(stateChangerCD < 0)
		{
			stateChangerCD = 1.5F + Random.value;
			
			// idle
			if(zombieState == 0)
			{
				rndNr = Random.value * 100;
				if(rndNr < 20)
					newZombieState = 0;
				if(rndNr >= 20 && rndNr <= 30)
					newZombieState = 1;
				if(rndNr > 30 && rndNr <= 60)
					newZombieState = 2;
				if(rndNr > 60 && rndNr <= 100)
					newZombieState = 12;
			}
			
			// shamble
			if(zombieState == 1)
			{
				rndNr = Random.value * 100;
				if(rndNr < 20)
					newZombieState = 0;
				if(rndNr >= 20 && rndNr <= 75)
					newZombieState = 1;
				if(rndNr > 80 && rndNr <= 90)
					newZombieState = 2;
				if(rndNr > 90 && rndNr <= 100)
					newZombieState = 3;
				// The shamble buckets are not checked in order, so a roll of 78 lands here and
				// becomes run.
				if(rndNr > 75 && rndNr <= 80)
					newZombieState = 12;
			}
			
			// run
			if(zombieState == 12)
			{
				rndNr = Random.value * 100;
				// A roll of exactly 0 matches no bucket, so newZombieState keeps its earlier
				// value.
				if(rndNr > 0 && rndNr <= 20)
					newZombieState = 2;
				if(rndNr > 20 && rndNr <= 75)
					newZombieState = 12;
				if(rndNr > 75 && rndNr <= 100)
				{
					newZombieState = 3;
					stateChangerCD = 0.5F;
				}
			}
			
			// walk
			if(zombieState == 2)
			{
				rndNr = Random.value * 100;
				if(rndNr < 20)
					newZombieState = 0;
				if(rndNr >= 20 && rndNr <= 60)
					newZombieState = 1;
				if(rndNr > 60 && rndNr <= 80)
					newZombieState = 2;
				if(rndNr > 80 && rndNr <= 90)
					newZombieState = 12;
				if(rndNr > 90 && rndNr <= 100)
				{
					newZombieState = 3;
					stateChangerCD = 0.5F;
				}
			}
			
			// fallToFace
			if(zombieState == 3)
			{
				newZombieState = 4;
				stateChangerCD = 0.5F;
			}
			
			// beginToCrawl
			if(zombieState == 4)
			{
				rndNr = Random.value * 100;
				if(rndNr >= 0 && rndNr <= 50)
					newZombieState = 5;
				if(rndNr > 50 && rndNr <= 100)
				{
					newZombieState = 6;
					stateChangerCD = 1;
				}
			}
			
			// crawl
			if(zombieState == 5)
			{
				rndNr = Random.value * 100;
				if(rndNr >= 0 && rndNr <= 90)
					newZombieState = 5;
				if(rndNr > 90 && rndNr <= 100)
				{
					newZombieState = 6;
					stateChangerCD = 1;
				}
			}
			
			// standUp
			if(zombieState == 6)
				newZombieState = 0;
			
			// fallBack
			if(zombieState == 7)
			{
				newZombieState = 7;
				// Shrinking myBoxCollider to zero size stops further overlaps, and the 10-second
				// wait holds this state until the object is destroyed 1.3 seconds later.
				myBoxCollider.size = new Vector3(0, 0, 0);
				Destroy(gameObject, 1.3F);
				stateChangerCD = 10;
			}
			
			// hit
			if(zombieState == 8)
				newZombieState = 0;
			if(zombieState == 9)
				newZombieState = 0;
			
			// attack
			if(zombieState == 10 || zombieState == 11)
			{
				// The roll gives 1 or 2, plus 9, so attacking switches randomly between 10 and 11
				// every half second.
				newZombieState = (int)(Mathf.Max(1, Mathf.Ceil(Random.value * 2)) + 9);
				stateChangerCD = 0.5F;
			}
			
			zombieState = newZombieState;
		}
		
		// Cross-fading only when the clip is not already playing keeps it from restarting each
		// frame.
		if(zombieState == 0 && !Zombie.animation.IsPlaying("idle"))
			Zombie.animation.CrossFade("idle",0.3F);
			
		if(zombieState == 1)
		{
			transform.Translate(0,0,1*Time.deltaTime);
			
			if(!Zombie.animation.IsPlaying("shamble"))
				Zombie.animation.CrossFade("shamble",0.3F);
		}
		
		if(zombieState == 2)
		{
			transform.Translate(0,0,1*Time.deltaTime);	
			
			if(!Zombie.animation.IsPlaying("walk"))
				Zombie.animation.CrossFade("walk",0.3F);
		}
		
		if(zombieState == 3 && !Zombie.animation.IsPlaying("fallToFace"))
			Zombie.animation.CrossFade("fallToFace",0.1F);
		if(zombieState == 4 && !Zombie.animation.IsPlaying("beginToCrawl"))
			Zombie.animation.CrossFade("beginToCrawl",0.1F);
		
		if(zombieState == 5)
		{
			transform.Translate(0,0,1*Time.deltaTime);
				
			if(!Zombie.animation.IsPlaying("crawl"))
				Zombie.animation.CrossFade("crawl",0.1F);
		}
		
		if(zombieState == 6 && !Zombie.animation.IsPlaying("standUp"))
			Zombie.animation.CrossFade("standUp",0.1F);
		if(zombieState == 7 && !Zombie.animation.IsPlaying("fallBack"))
			Zombie.animation.CrossFade("fallBack",0.1F);
		
		if(zombieState == 8 && !Zombie.animation.IsPlaying("hit1"))
			Zombie.animation.CrossFade("hit1",0.1F);
		if(zombieState == 9 && !Zombie.animation.IsPlaying("hit2"))
			Zombie.animation.CrossFade("hit2",0.1F);
		if(zombieState == 10 && !Zombie.animation.IsPlaying("attack1"))
			Zombie.animation.CrossFade("attack1",0.1F);
		if(zombieState == 11 && !Zombie.animation.IsPlaying("attack2"))
			Zombie.animation.CrossFade("attack2",0.1F);
		
		if(zombieState == 12)
		{
			// Run moves 3 units per second along local z, three times the shamble, walk and crawl
			// speed.
			transform.Translate(0,0,3*Time.deltaTime);
			
			if(!Zombie.animation.IsPlaying("run"))
				Zombie.animation.CrossFade("run",0.3F);
		}	
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// The guard keeps repeated barrier contact from restarting the attack; the 0.01 wait makes
		// the next Update roll attack 10 or 11.
		if(other.tag == "barrier" && zombieState != 10)
		{
			Debug.Log("Barrier found");
			zombieState = 10;
			stateChangerCD = 0.01F;
		}
		
		// BazooKA 
		if(other.tag == "explo" )
		{
			Instantiate(blood, transform.position, transform.rotation);
				
			// Blood spawns on every explo contact; with 3 HP, two spaced hits bring HP to 1, and
			// only a third contact triggers fallBack.
			if(HP == 1)
			{
				zombieState = 7;	
				stateChangerCD = 0.01F;
			}
			
			// The roll maps to hit state 8 or 9, and HPCD then blocks further damage for 0.7
			// seconds.
			if(HP > 1 && HPCD <= 0 )
			{
				stateChangerCD = 0.7F;
				zombieState = (int)(7 + Mathf.Max(1, Mathf.Ceil(Random.value * 2)));
				HPCD = 0.7F;	
				HP--;
			}
		}
	}
}
