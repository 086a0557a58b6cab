/*
 * A waypoint-patrolling enemy on a NavMesh that chases the player once it knows the player is near
 * and visible, and attacks when close enough. Awake draws random reaction time, speed and stopping
 * distance and picks the first waypoint. Start hands these values to the NavMeshAgent and starts
 * the control coroutine and the walk-sound loop. The flags playerInAIFow, AiSeeTarget and AIAttack
 * are written by fcAIFow, fcAIWarned, FollowToPlayer and Update, and AIMainControll reads them on
 * each pass to choose following, attacking or idle walking.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AiZombie : MonoBehaviour
{
    /// <summary>
    /// Set to 1 while idle walking, 2 while following and 3 while attacking.
    /// </summary>
    public int AIState;
    public float reactionTimeMin = 0.1f;
    public float reactionTimeMax = 0.25f;
    public float AISpeedMin = 1f;
    public float AISpeedMax = 2f;
    public float AIStoppindDistaneMin = 3.5f;
    public float AIStoppindDistaneMax = 4f;
    public Transform playerTarget;
    public Transform target;
    public Transform waypointContainer;
    public float timeout = 5f;
    /// <summary>
    /// Holds the starting timeout so the chase countdown can be restored to it.
    /// </summary>
    private float originalTimeOut;
    public float hitPoints = 100f;
    public Transform deadReplacement;
    public float reactionTime;
    public float AISpeed;
    public float AIStoppindDistane;
    public bool followTarget;
    public bool AiSeeTarget;
    public float attackRange = 40f;
    public NavMeshAgent navAgent;
    public bool AIWarned;
    public bool AIAttack;
    public AudioClip[] zombieSoundsWalk;
    public AudioClip dieSound;
    public AudioClip[] AiWarnedSounds;
    public AudioClip[] AiAttackSounds;
    public Transform[] waypoints;
    public int indexPointToGo;
    /// <summary>
    /// Candidate index, redrawn until it differs from indexPointToGo.
    /// </summary>
    public int newIndexPointToGo;
    public bool playerInAIFow;
    

    public virtual void Awake()
    {
        // Float Random.Range includes both ends, so speed falls anywhere from 1 to 2 with the
        // defaults.
        reactionTime = UnityEngine.Random.Range(reactionTimeMin, reactionTimeMax);
        AISpeed = UnityEngine.Random.Range(AISpeedMin, AISpeedMax);
        AIStoppindDistane = UnityEngine.Random.Range(AIStoppindDistaneMin, AIStoppindDistaneMax);
        // Waypoints must be gathered before selectNextIndleWalkPoint indexes into them.
        GetWaypoints();
        selectNextIndleWalkPoint();
        originalTimeOut = timeout;
    }

    public virtual void Start()
    {
        navAgent = (NavMeshAgent)gameObject.GetComponent(typeof(NavMeshAgent));
        navAgent.speed = AISpeed;
        navAgent.stoppingDistance = AIStoppindDistane;
        // playMoveZombieSoundMove reschedules itself, so this single call keeps walk sounds going
        // for the object's lifetime.
        Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 5f));
        StartCoroutine(AIMainControll());
    }

    public virtual IEnumerator AIMainControll()
    {
        while (true)
        {
            // A chase needs both flags: the player inside the trigger volume and actually seen.
            if (AiSeeTarget == true && playerInAIFow == true)
            {
                if (!AIAttack)
                    yield return StartCoroutine("FollowToPlayer");

                // AIAttack is read again after following ends, so one pass can move straight from
                // following into an attack.
                if (AIAttack == true)
                    yield return StartCoroutine("AttackToPlayer");
            }
            else
                yield return StartCoroutine("AIIdleWalk");

            // Waits one frame per pass so the loop cannot spin within a single frame when a branch
            // finishes at once.
            yield return null;
        }
    }

    public virtual void Update()
    {
        if (target == null)
            return;

        if (followTarget)
        {
            if (AiSeeTarget == true)
            {
                // Example: a stopping distance of 3.7 and 3.2 units left sets AIAttack; 5 units
                // left clears it.
                if (navAgent.remainingDistance < AIStoppindDistane)
                {
                    AIAttack = true;
                }
                else
                {
                    AIAttack = false;
                }
            }
            // The destination is refreshed every frame, so the agent tracks a moving target.
            navAgent.destination = target.position;
        }
    }

    public virtual IEnumerator FollowToPlayer()
    {
        AIState = 2;

        // If the player is visible already, the coroutine ends at once and control goes back to
        // AIMainControll.
        if (CanSeeTarget() == true)//FOW
        {
        }
        else
            while (timeout > 0)
            {
                if (CanSeeTarget())
                    yield break;

                // The timeout is not restored when the player is seen again, so time out of sight
                // adds up over a chase; from the default 5 it gives up after about 4 seconds in
                // all.
                if (!CanSeeTarget() && timeout < 1f)
                {
                    timeout = originalTimeOut;
                    playerInAIFow = false;
                    // Clearing both flags makes AIMainControll fall back to idle walking on its
                    // next pass.
                    AiSeeTarget = false;
                    // Gives up the chase and heads back to its patrol point.
                    target = waypoints[indexPointToGo];
                    yield break;
                }

                timeout -= Time.deltaTime;
                yield return null;
            }

        if (!AiSeeTarget)
            yield break;
    }

    public virtual IEnumerator AttackToPlayer()
    {
        AIState = 3;
        AttackSound();

        // Spaces attack sounds at least one second apart while attacking.
        yield return new WaitForSeconds(1);

        if (!AiSeeTarget)
            yield break;

    }

    public virtual void AIIdleWalk()
    {
        AIState = 1;

        timeout = originalTimeOut;
        // Each idle pass clears playerInAIFow, which ends fcAIFow's watch loop.
        playerInAIFow = false;
        followTarget = true;

        // Picks a new waypoint once it is within 6 units of the current one.
        if (navAgent.remainingDistance < 6f)
            selectNextIndleWalkPoint();
    }

    public virtual void selectNextIndleWalkPoint()
    {
        // Integer Random.Range excludes the maximum, so indices run from 0 to Length-1. Finding a
        // different index needs at least two waypoints, and with both indices starting at 0 the
        // first pick is never waypoint 0.
        while (newIndexPointToGo == indexPointToGo)
            newIndexPointToGo = UnityEngine.Random.Range(0, waypoints.Length);
        
        indexPointToGo = newIndexPointToGo;
        target = waypoints[indexPointToGo];
    }

    public virtual void AttackSound()
    {
        ((AudioSource)this.GetComponent(typeof(AudioSource))).clip = AiAttackSounds[UnityEngine.Random.Range(0, AiAttackSounds.Length)];
        audio.Play();
    }

    public virtual IEnumerator fcAIFow(bool _active)
    {
        // The reaction delay passes before the player counts as inside the field of view.
        yield return new WaitForSeconds(reactionTime);
        if (_active == true)
            playerInAIFow = true;
        
        if (!_active){
        }

        // Checks line of sight each frame for as long as the flag holds, and once the player is
        // seen it switches the target to the player.
        while (playerInAIFow == true)
        {
            if (CanSeeTarget() == true)//FOW
            {
                AiSeeTarget = true;
                target = playerTarget;
            }
            yield return null;
        }
    }

    public virtual void playMoveZombieSoundMove()
    {
        // Rescheduling comes first, so the loop goes on even when this clip is skipped.
        Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 15));        
        // Skips the walk sound while another clip is playing, so it does not cut off attack or
        // warned sounds.
        if (!audio.isPlaying)
        {
            ((AudioSource)this.GetComponent(typeof(AudioSource))).clip = zombieSoundsWalk[UnityEngine.Random.Range(0, zombieSoundsWalk.Length)];
            audio.Play();
        }
    }

    public virtual IEnumerator fcAIWarned(bool _warned)
    {
        ((AudioSource)this.GetComponent(typeof(AudioSource))).clip = AiWarnedSounds[UnityEngine.Random.Range(0, AiWarnedSounds.Length)];
        audio.Play();

        yield return new WaitForSeconds(reactionTime);

        // A hit makes the zombie aware after its reaction delay, though a chase also needs
        // playerInAIFow.
        AIWarned = _warned;
        AiSeeTarget = _warned;
    }

    public virtual void ApplyDamage(float damage)
    {
        // Once at zero or below, further hits are ignored so Detonate runs only once. Example: 20
        // points and a hit of 80 give -60, which destroys the object.
        if (!(hitPoints > 0))
            return;

        hitPoints -= damage;


        if (!(hitPoints > 0))
        {
            Detonate();
            return;
        }

        // AIWarned turns true only after the reaction delay, so hits within that window each start
        // the warning again.
        if (!AIWarned)
            StartCoroutine(fcAIWarned(true));
    }

    public virtual void Detonate()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void GetWaypoints()
    {
        UnityScript.Lang.Array children = new UnityScript.Lang.Array((System.Array)waypointContainer.GetComponentsInChildren(typeof(Transform)));
        // GetComponentsInChildren lists the container's own Transform first, so dropping it leaves
        // only the descendants as waypoints.
        children.RemoveAt(0);
        waypoints = (Transform[])children.ToBuiltin(typeof(Transform));
    }

    public virtual bool CanSeeTarget()
    {
        Debug.DrawLine(transform.position, playerTarget.position);
        // The cheap distance test runs before the linecast.
        if (!(Vector3.Distance(transform.position, playerTarget.position) <= attackRange))
        {
            return false;
        }
        RaycastHit hit = default(RaycastHit);
        if (Physics.Linecast(transform.position, playerTarget.position, out hit))
        {
            // The player counts as seen only if the first collider on the line belongs to the
            // player's transform.
            return hit.transform == playerTarget;
        }
        return false;
    }
}
