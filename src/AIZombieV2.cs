/*
 * A NavMesh-driven zombie enemy that wanders between waypoints, spots the player by view angle and
 * line of sight, chases, attacks and dies into a ragdoll. The AIControll coroutine loops forever
 * and each pass runs the walk, follow or attack step, chosen by the followPlayer and AIAttack
 * flags. Update keeps those flags current, reads the agent and feeds the Animator, while
 * OnAnimatorMove turns root motion back into agent velocity. Timed Invoke loops add idle pauses
 * and walk sounds. Many public methods receive SendMessage or BroadcastMessage calls, so
 * playerTransform, playerTarget and waypointContainer must be set before Start runs.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class AIZombieV2 : MonoBehaviour
{
  public bool disableEntite;
  public LayerMask mask;
  public float rotationSpeed;
  public float reamingDistance;
  public bool hasPath;
  public Vector3 endOfPath;
  public float disEndPath;
  public NavMeshPathStatus pathStatus;
  /// <summary>
  /// Behaviour code sent to the Animator as "Aistate": 0 standing, 1 idle walk, 2 following, 3
  /// attacking; walk sounds play only for 0 to 2.
  /// </summary>
  public int AIState;
  public int damagePower;
  public int hitPoints;
  public int maxHitPoints;
  public Transform target;
  public Transform playerTarget;
  public Transform lastPoint;
  public Transform waypointContainer;
  public Transform[] waypoints;
  public bool followPlayer;
  public bool enterAIFow;
  public bool AIAttack;
  public bool lostPlayer;
  public bool activeAIArea;
  /// <summary>
  /// Seconds counted down while the player is lost near the end of the path; it is restored from
  /// timeoutOriginal.
  /// </summary>
  public float timeout;
  private float timeoutOriginal;
  private float stopDisOrig;
  private float AIStopDisOrig;
  /// <summary>
  /// Distance to the player under which Update may switch to attacking.
  /// </summary>
  public float AIStoppindDistane;
  /// <summary>
  /// Measured speed in units per second, from this frame's displacement and not from the agent.
  /// </summary>
  public float AIVelicocity;
  private Vector3 previousPosition;
  public int newIndexPointToGo;
  public int indexPointToGo;
  public NavMeshAgent navAgent;
  public Animator animator;
  public float speed;
  public AudioClip[] attackSopunds;
  public AudioSource attackAudioSource;
  public AudioClip[] walkSounds;
  public AudioSource walkAudioSource;
  public AudioClip[] diedSounds;
  public AudioSource diedAudioSource;
  public CapsuleCollider playerCollider;
  public float distanceToPlayer;
  public float angleToTarget;
  public float animationAttack;
  public float handDamage;
  public Transform playerTransform;
  /// <summary>
  /// Written to animator.speed in OnAnimatorMove, so it scales both the animation and the
  /// root-motion movement.
  /// </summary>
  public float AIActionSpeed;
  public float idleWalkSpeed;
  public float actionWalkSpeed;
  public Vector3 navAgentVelocity;
  public int difficulty;
  public float timeOfStay;
  public Vector3 Yposition;
  public Vector3 YPlayer;
  public string zombieName;
  public Texture skinTexture;

  /// <summary>
  /// Defaults only; Unity overwrites serialized fields with inspector values after construction.
  /// </summary>
  public AIZombieV2()
  {
    rotationSpeed = 3f;
    damagePower = 5;
    hitPoints = 100;
    timeout = 10f;
    AIStoppindDistane = 2.1f;
    AIActionSpeed = 1f;
    idleWalkSpeed = 1f;
    actionWalkSpeed = 1.5f;
    difficulty = 1;
  }

  public virtual void Awake()
  {
    // Overrides any set value with a random chase speed, so zombies in one group move at different
    // paces.
    actionWalkSpeed = UnityEngine.Random.Range(0.8f, 1.2f);
    transform.SendMessageUpwards("setAITransform", gameObject.transform);
    // Captured before any damage so setHitPointsEnable can restore full health later.
    maxHitPoints = hitPoints;
    timeoutOriginal = timeout;
    AIStopDisOrig = AIStoppindDistane;
    navAgent = (NavMeshAgent) gameObject.GetComponent(typeof (NavMeshAgent));
    animator = (Animator) gameObject.GetComponent(typeof (Animator));
    // With damagePower at its default of 5, difficulty 0 gives 10, 1 (also the default when no
    // pref is saved) gives 25, and any other value gives 35.
    difficulty = UnityEngine.PlayerPrefs.GetInt("difficultyIndexData", 1);
    if (difficulty == 0)
      damagePower *= 2;
    else if (difficulty == 1)
      damagePower *= 5;
    else
      damagePower *= 7;
    // Appends the first two characters of the GameObject name, so the name must have at least two
    // characters.
    for (int index = 0; index < 2; index = index + 1)
      zombieName = zombieName + gameObject.name[index].ToString();
  }

  public virtual void Start()
  {
    this.fcStartAI();
  }

  /// <summary>
  /// Needs non-empty attackSopunds, walkSounds and waypoint children, plus playerTransform, before
  /// it runs.
  /// </summary>
  public virtual void fcStartAI()
  {
    attackAudioSource = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
    attackAudioSource.clip = attackSopunds[0];
    attackAudioSource.playOnAwake = false;
    walkAudioSource = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
    walkAudioSource.clip = walkSounds[0];
    walkAudioSource.playOnAwake = false;
    // Integer Range excludes the maximum, so the walk variant is 0 to 3.
    animator.SetInteger("walkRandom", UnityEngine.Random.Range(0, 4));
    this.GetWaypoints();
    playerCollider = (CapsuleCollider) playerTransform.GetComponent(typeof (CapsuleCollider));
    if (animator.layerCount >= 2)
      animator.SetLayerWeight(1, 1f);
    // BroadcastMessage reaches this component too, so setDamageToHand sets handDamage to the
    // scaled damagePower.
    transform.BroadcastMessage("setHitPointsBody", hitPoints);
    transform.BroadcastMessage("setDamageToHand", damagePower);
    // Saved so fcFollowPlayer can restore it after setting the stopping distance to zero while
    // searching.
    stopDisOrig = navAgent.stoppingDistance;
    // This pick is replaced by the indexPointToGo pick below, but it runs before the control
    // coroutine starts, so target is never null when AIControll first runs.
    target = waypoints[UnityEngine.Random.Range(0, waypoints.Length)];
    this.StartCoroutine_Auto(AIControll());
    indexPointToGo = UnityEngine.Random.Range(0, waypoints.Length);
    target = waypoints[indexPointToGo];
    if (navAgent.enabled)
      navAgent.Resume();
    speed = 2;
    this.randomWalkAround();
    Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 5f));
  }

  /// <summary>
  /// The yield of null makes each pass take at least one frame, even when the chosen step ends at
  /// once.
  /// </summary>
  public virtual IEnumerator AIControll()
  {
    while (true)
    {
      if (!AIAttack)
        if (!followPlayer)
          yield return StartCoroutine("fcWalkAround");
        else
          yield return StartCoroutine("fcFollowPlayer");
      else
        yield return StartCoroutine("fcAttackToPlayer");
      yield return null;
    }
  }

  /// <summary>
  /// Within 3.5 units of the current point, moves on to the next waypoint in order.
  /// </summary>
  public virtual IEnumerator fcWalkAround()
  {
    if (!followPlayer && navAgent.enabled)
      if (!(navAgent.remainingDistance >= 3.5f))
        this.selectNextIndleWalkPoint();
    // Once the player is inside the view cone and visible, locks onto the player and starts the
    // chase.
    while (enterAIFow && this.CanSeeTarget() && !followPlayer)
    {
      target = playerTarget;
      followPlayer = true;
      yield return null;
    }
  }

  public virtual void randomWalkAround()
  {
    if (navAgent.enabled)
      navAgent.Resume();
    // Reschedules itself first (integer Range, 15 to 24 s), so the cycle keeps running during a
    // chase.
    Invoke("randomWalkAround", (float) UnityEngine.Random.Range(15, 25));
    if (!followPlayer)
    {
      AIState = 1;
      AIActionSpeed = idleWalkSpeed;
      if (AIState == 1 && !followPlayer)
      {
        this.StartCoroutine_Auto(walktToStopForWhile());
        indexPointToGo = UnityEngine.Random.Range(0, waypoints.Length);
        target = waypoints[indexPointToGo];
      }
    }
  }

  /// <summary>
  /// After 3 s of walking, stands still for 2 to 9 s, unless a chase started during the wait.
  /// </summary>
  public virtual IEnumerator walktToStopForWhile()
  {
    yield return new WaitForSeconds(3f);
    if (!followPlayer)
    {
      if (navAgent.enabled)
        navAgent.Stop(true);
      AIState = 0;
      speed = 0;
      yield return new WaitForSeconds((float) UnityEngine.Random.Range(2, 10));
      AIState = 1;
      speed = 2;
      if (navAgent.enabled)
        navAgent.Resume();
    }
  }

  public virtual void playMoveZombieSoundMove()
  {
    // Rescheduled every 3 to 15 s whether or not a sound plays.
    Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 15f));
    if (AIState == 0 || AIState == 1 || AIState == 2)
      if (!audio.isPlaying)
      {
        walkAudioSource.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
        walkAudioSource.Play();
      }
  }

  /// <summary>
  /// When the player is out of sight, the agent walks to the last destination because Update stops
  /// updating it while lostPlayer is set.
  /// </summary>
  public virtual IEnumerator fcFollowPlayer()
  {
    AIState = 2;
    AIActionSpeed = actionWalkSpeed;
    if (!this.CanSeeTarget())
    {
      lostPlayer = true;
      // A zero stopping distance makes the agent reach the last known point instead of halting
      // short of it.
      navAgent.stoppingDistance = 0f;
      AIState = 2;
      while (!(timeout <= 0) && !this.CanSeeTarget())
      {
        // The countdown runs only when the steering target is under 1 unit away, so travel time is
        // not counted.
        if (!(disEndPath >= 1))
          timeout = timeout - Time.deltaTime;
        // Gives up below 1 and not at 0; from 10 that is about 9 s spent waiting near the path
        // end.
        if (!(timeout >= 1))
        {
          followPlayer = false;
          lostPlayer = false;
          target = waypoints[indexPointToGo];
          timeout = timeoutOriginal;
          AIState = 1;
          yield break;
        }
        else
          yield return null;
      }
    }
    else
    {
      timeout = timeoutOriginal;
      if (navAgent.enabled)
      {
        navAgent.SetDestination(target.position);
        navAgent.stoppingDistance = stopDisOrig;
      }
      lostPlayer = false;
    }
  }

  /// <summary>
  /// Pushes the Animator "Speed" toward 1 until the measured velocity reaches 0.5.
  /// </summary>
  public virtual IEnumerator forceToGo()
  {
    while (AIVelicocity < 0.5f)
    {
      animator.SetFloat("Speed", 1f, 0.1f, Time.deltaTime);
      yield return null;
    }
  }

  public virtual IEnumerator fcLostPlayer()
  {
    yield return new WaitForSeconds(2f);
    lostPlayer = true;
  }

  /// <summary>
  /// Started by damage: a zombie that is not chasing stops, then after 0.2 s heads for a random
  /// waypoint.
  /// </summary>
  public virtual IEnumerator fcAIAllert()
  {
    if (!followPlayer)
    {
      if (navAgent.enabled)
        navAgent.Stop();
      AIState = 1;
      target = waypoints[UnityEngine.Random.Range(0, waypoints.Length)];
      yield return new WaitForSeconds(0.2f);
      if (navAgent.enabled)
        navAgent.SetDestination(target.position);
      AIActionSpeed = idleWalkSpeed;
      if (navAgent.enabled)
        navAgent.Resume();
    }
  }

  public virtual void fcAttackToPlayer()
  {
    AIState = 3;
    AIActionSpeed = idleWalkSpeed;
    animationAttack = animator.GetFloat("attackAnimation");
    // Deals damage only while the "attackAnimation" curve is above 0.6; with handDamage 25 the
    // range is Round(12.5) = 12 (Mathf.Round rounds halves to even) up to 25.
    if (!(animationAttack <= 0.6f))
      playerTransform.SendMessage("ApplyDamage", UnityEngine.Random.Range(Mathf.Round(handDamage / 2), handDamage));
    if (!attackAudioSource.isPlaying)
    {
      attackAudioSource.clip = attackSopunds[UnityEngine.Random.Range(0, attackSopunds.Length)];
      attackAudioSource.Play();
    }
  }

  public virtual void Update()
  {
    if (!disableEntite)
    {
            Vector3 targetDir;
            // Vector3.Angle gives 0 to 180, so the player counts as in view when under 120 degrees
            // from forward, a 240 degree cone.
            if (activeAIArea)
      {
        targetDir = new Vector3(playerTarget.position.x, playerTarget.position.y, playerTarget.position.z) - transform.position;
        angleToTarget = Vector3.Angle(targetDir, transform.forward);
        if (Mathf.Abs(angleToTarget) >= 120)
          enterAIFow = false;
        else if (this.CanSeeTarget())
        {
          enterAIFow = true;
          followPlayer = true;
          target = playerTarget;
        }
      }
      else
        enterAIFow = false;
      // While following closely (under 2.5 units) and nearly still (under 0.3), speed keeps its
      // previous value.
      if (AIState > 0)
        if (AIVelicocity >= 0.3f || distanceToPlayer >= 2.5f || !followPlayer)
          speed = navAgent.desiredVelocity.magnitude;
        else
          timeOfStay = timeOfStay + 0.1f;
      else
        speed = 0;
      // With no target there is no navigation or Animator update this frame.
      if (target == null)
        return;
      if (!lostPlayer && navAgent.enabled)
        navAgent.destination = target.position;
      if (navAgent.enabled)
        reamingDistance = navAgent.remainingDistance;
      pathStatus = navAgent.pathStatus;
      hasPath = navAgent.hasPath;
      endOfPath = navAgent.steeringTarget;
      disEndPath = Vector3.Distance(endOfPath, transform.position);
      if (followPlayer)
      {
        distanceToPlayer = Vector3.Distance(playerTarget.position, transform.position);
        // Attack starts only when close and visible but ends on distance or loss alone, so an
        // attack can continue through a moment out of view.
        if (distanceToPlayer >= AIStoppindDistane || lostPlayer)
        {
          AIAttack = false;
          animator.SetBool("Attack", AIAttack);
        }
        else if (this.CanSeeTarget())
        {
          AIAttack = true;
          animator.SetBool("Attack", AIAttack);
        }
      }
      Vector3 velocity = transform.position - previousPosition;
      AIVelicocity = velocity.magnitude / Time.deltaTime;
      previousPosition = transform.position;
      // When stalled below a player who is more than 2 units higher, as on a ledge, it attacks
      // without needing line of sight.
      if (reamingDistance < 1 && AIVelicocity < 1)
      {
        speed = 0;
        if (followPlayer && distanceToPlayer < 3.1f)
        {
          Yposition = transform.position;
          YPlayer = playerTarget.position;
          if ((double) YPlayer.y - (double) Yposition.y > 2)
          {
            AIAttack = true;
            animator.SetBool("Attack", AIAttack);
          }
        }
      }
      animator.SetFloat("Speed", speed, 0.1f, Time.deltaTime);
      animator.SetInteger("Aistate", AIState);
    }
  }

  public virtual void OnAnimatorMove()
  {
    // Root motion sets the agent's velocity, so animation drives the movement speed; a zero
    // deltaTime gives NaN.
    navAgentVelocity = animator.deltaPosition / Time.deltaTime;
    // Skipped when that velocity is NaN (a frame with no time passing, as while paused), so one bad
    // frame does not get written back.
    if (!float.IsNaN(navAgentVelocity.x))
      navAgent.velocity = navAgentVelocity;
    animator.speed = AIActionSpeed;
    // Turns toward the player only while the player is visible, leaving path turning to the agent
    // otherwise.
    if (target == playerTarget && this.CanSeeTarget())
      this.RotateTowards(target.position);
  }

  public virtual void RotateTowards(Vector3 position)
  {
    Vector3 direction = position - transform.position;
    direction.y = 0;
    // Prevents LookRotation on a near-zero vector when standing on the target.
    if (direction.magnitude < 0.100000001490116)
            return;
    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
    // Keeps only the yaw, so the body never pitches or rolls.
    transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0f);
  }

  public virtual void fcAIFow(bool _active)
  {
    if (_active)
      enterAIFow = true;
    if (!_active)
      enterAIFow = false;
    if (!_active || !this.CanSeeTarget())
      return;
    enterAIFow = true;
    followPlayer = true;
    target = playerTarget;
  }

  /// <summary>
  /// GetComponentsInChildren returns the container's own Transform first; RemoveAt(0) keeps only
  /// its descendants.
  /// </summary>
  public virtual void GetWaypoints()
  {
    UnityScript.Lang.Array children = (UnityScript.Lang.Array) waypointContainer.GetComponentsInChildren(typeof(Transform));
    children.RemoveAt(0);
    waypoints = (Transform[])children.ToBuiltin(typeof(Transform));
  }

  public virtual void selectNextIndleWalkPoint()
  {
    ++indexPointToGo;
    if (indexPointToGo == waypoints.Length)
      indexPointToGo = 0;
    target = waypoints[indexPointToGo];
  }

  /// <summary>
  /// Casts from 2 units above the zombie's origin to the player target; true only if the first
  /// collider hit on the mask layers belongs to playerTarget.
  /// </summary>
  public virtual bool CanSeeTarget()
  {
    if (activeAIArea)
    {
      Vector3 position;
      position = default (Vector3);
      position.x = this.playerTarget.position.x;
      position.z = this.playerTarget.position.z;
      position.y = this.playerTarget.position.y + 0;
      Vector3 start;
      start = default (Vector3);
      start.x = this.transform.position.x;
      start.z = this.transform.position.z;
      start.y = (this.transform.position.y + 2);
      
      RaycastHit raycastHit;
      raycastHit = default (RaycastHit);
      if (UnityEngine.Physics.Linecast(start, position, out raycastHit, mask.value))
        return raycastHit.transform == playerTarget;
    }
    return false;
  }

  public virtual void testCall()
  {
  }

  /// <summary>
  /// Ignores hits once dead. Health is cast to int, so 100 minus 7.5 gives 92, and it is clamped at
  /// 0 after death.
  /// </summary>
  public virtual void ApplyDamageMain(float damage)
  {
    if (!(this.hitPoints > 0))
      return;
    this.StartCoroutine_Auto(this.fcAIAllert());
    this.hitPoints = (int) ((float) this.hitPoints - damage);
    if (this.hitPoints <= 0)
    {
      // Stops the control loop and any alert coroutines before the object is destroyed.
      this.StopAllCoroutines();
      this.Detonate();
    }
    if (this.hitPoints > 0)
      return;
    this.hitPoints = 0;
  }

  public virtual void Detonate()
  {
    AudioSource currClipAt = sceneControll.PlayClipAt(this.diedSounds[0], this.transform.position);
    currClipAt.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
    currClipAt.volume = UnityEngine.Random.Range(0.6f, 1f);
    this.transform.SendMessageUpwards("fcAIKilled");
    // Destroy is deferred to the end of the frame, so the transform passed to spawnRagdoll below
    // is still valid.
    Destroy(this.gameObject);
    sceneControll.sc.spawnRagdoll(this.zombieName, this.skinTexture, this.transform);
  }

  /// <summary>
  /// Copies world position and rotation down the hierarchy, matching direct children by name and
  /// skipping those with no match.
  /// </summary>
  public static void CopyTransformsRecurse(Transform src, Transform dst)
  {
    dst.position = src.position;
    dst.rotation = src.rotation;
    foreach (Transform dstChild in dst)
    {
      Transform srcChild = src.Find(dstChild.name);
      if (srcChild != null)
      {
        AIZombieV2.CopyTransformsRecurse(srcChild, dstChild);
      }
    }
  }

  /// <summary>
  /// Stops the agent, drops any chase and picks a random waypoint, then walks again after 2 or 3 s.
  /// </summary>
  public virtual IEnumerator fcStopAIDoor()
  {
    this.navAgent.Stop(true);
    this.AIState = 0;
    this.speed = 0.0f;
    this.followPlayer = false;
    this.lostPlayer = false;
    this.target = this.waypoints[UnityEngine.Random.Range(0, this.waypoints.Length)];
    yield return new WaitForSeconds((float) UnityEngine.Random.Range(2, 4));
    this.AIState = 1;
    this.speed = 2f;
    if (this.navAgent.enabled)
      this.navAgent.Resume();
  }

  public virtual void setHitPointsEnable()
  {
    // Broadcasts from the root so every body part receives the full maxHitPoints.
    this.transform.root.transform.BroadcastMessage("setHitPointsBody", this.maxHitPoints);
  }

  /// <summary>
  /// Does nothing while the agent is disabled; otherwise it clears every chase and attack flag and
  /// picks a new waypoint.
  /// </summary>
  public virtual void endPlayerAI()
  {
    if (!this.navAgent.enabled)
      return;
    this.target = this.waypoints[UnityEngine.Random.Range(0, this.waypoints.Length - 1)];
    this.activeAIArea = false;
    this.enterAIFow = false;
    this.followPlayer = false;
    this.AIAttack = false;
  }

  public virtual void setPlayerTargetDeath(Transform _target)
  {
    this.target = _target;
  }

  public virtual void fcActiveAIArea(bool _active)
  {
    this.activeAIArea = _active;
  }

  public virtual void setDamageToHand(float _damage)
  {
    this.handDamage = _damage;
  }

  public virtual void fcNavAgentActive(bool _active)
  {
    // Resume is called only when enabling, because a disabled agent cannot be resumed.
    this.navAgent.enabled = _active;
    if (!_active)
      return;
    this.navAgent.Resume();
  }

  public virtual void fcSetPlayerTarget(Transform _target)
  {
    this.playerTransform = _target;
  }

  public virtual void fcSetPlayerTargetHead(Transform _target)
  {
    this.playerTarget = _target;
  }

  /// <summary>
  /// Swaps in a new waypoint set; the current target stays until another waypoint is chosen.
  /// </summary>
  public virtual void fcSetnextAIPoints(Transform _container)
  {
    this.waypointContainer = _container;
    this.GetWaypoints();
  }

  public virtual void setSkinTexture(Texture _texture)
  {
    this.skinTexture = _texture;
  }
}
