using UnityEngine;
using System.Collections;
using UnityScript.Lang;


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
  public float timeout;
  private float timeoutOriginal;
  private float stopDisOrig;
  private float AIStopDisOrig;
  public float AIStoppindDistane;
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
    // Overwrites the inspector or constructor value, so chase speed always ends up between 0.8 and
    // 1.2 whatever was set before.
    actionWalkSpeed = UnityEngine.Random.Range(0.8f, 1.2f);
    ((Component)((Component)this).transform).SendMessageUpwards("setAITransform", (object)((Component)this).gameObject.transform);
    // Captured here, before any damage, so setHitPointsEnable can later broadcast the starting
    // value.
    maxHitPoints = hitPoints;
    timeoutOriginal = timeout;
    AIStopDisOrig = AIStoppindDistane;
    navAgent = (NavMeshAgent) ((Component)this).gameObject.GetComponent(typeof (NavMeshAgent));
    animator = (Animator) ((Component)this).gameObject.GetComponent(typeof (Animator));
    difficulty = UnityEngine.PlayerPrefs.GetInt("difficultyIndexData", 1);
    // Difficulty 0 doubles the base damage, 1 multiplies it by five, and any other value by seven;
    // with the default base of 5 that gives 10, 25 or 35.
    if (difficulty == 0)
      damagePower *= 2;
    else if (difficulty == 1)
      damagePower *= 5;
    else
      damagePower *= 7;
    // Takes the first two characters of the object's name, so a name shorter than two characters
    // throws here; the result is appended to whatever zombieName already held.
    for (int index = 0; index < 2; index = index + 1)
      zombieName = zombieName + ((Component) this).gameObject.name[index].ToString();
  }

  public virtual void Start()
  {
    this.fcStartAI();
  }

  public virtual void fcStartAI()
  {
    bool flag;
    flag = true;
    attackAudioSource = (AudioSource)((Component) this).gameObject.AddComponent(typeof (AudioSource));
    // Needs at least one attack clip and one walk clip assigned; an empty array throws here and
    // the AI never starts.
    attackAudioSource.clip = attackSopunds[0];
    attackAudioSource.playOnAwake = false;
    walkAudioSource = (AudioSource)((Component) this).gameObject.AddComponent(typeof (AudioSource));
    walkAudioSource.clip = walkSounds[0];
    walkAudioSource.playOnAwake = false;
    animator.SetInteger("walkRandom", UnityEngine.Random.Range(0, 4));
    this.GetWaypoints();
    playerCollider = (CapsuleCollider)((Component)playerTransform).GetComponent(typeof (CapsuleCollider));
    if (animator.layerCount >= 2)
      animator.SetLayerWeight(1, (float)1);
    ((Component)((Component)this).transform).BroadcastMessage("setHitPointsBody", (object)hitPoints);
    ((Component)((Component)this).transform).BroadcastMessage("setDamageToHand", (object)damagePower);
    // Keeps the agent's configured stopping distance so the chase can restore it after the search
    // sets it to zero.
    stopDisOrig = ((NavMeshAgent) navAgent).stoppingDistance;
    // This pick is replaced at 129 before it is used, but it runs before the control coroutine
    // starts, so target is never null when AIControll first runs.
    target = waypoints[UnityEngine.Random.Range(0, waypoints.Length)];
    this.StartCoroutine_Auto(AIControll());
    indexPointToGo = UnityEngine.Random.Range(0, waypoints.Length);
    target = waypoints[indexPointToGo];
    if (((Behaviour) navAgent).enabled == flag)
      navAgent.Resume();
    speed = 2;
    // Starts a self-rescheduling loop that re-invokes itself every 15 to 24 seconds for the
    // object's lifetime.
    this.randomWalkAround();
    ((MonoBehaviour) this).Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 5f));
  }

  public virtual IEnumerator AIControll()
  {
    while (true)
    {
      // Attack has priority over chase, and chase over wandering; each branch runs to completion
      // before the flags are read again.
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

  public virtual IEnumerator fcWalkAround()
  {
    bool first43;
    first43 = true;
    if (!followPlayer && ((Behaviour) navAgent).enabled == first43)
      if (!((double) navAgent.remainingDistance >= 3.5))
        this.selectNextIndleWalkPoint();
    // Ends as soon as it sets followPlayer, so AIControll switches to chasing on the next pass.
    while (enterAIFow == first43 && this.CanSeeTarget() == first43 && !followPlayer)
    {
      target = playerTarget;
      followPlayer = true;
      yield return null;
    }
  }

  public virtual void randomWalkAround()
  {
    bool first44;
    first44 = true;
    if (((Behaviour) navAgent).enabled == first44)
      navAgent.Resume();
    ((MonoBehaviour) this).Invoke("randomWalkAround", (float) UnityEngine.Random.Range(15, 25));
    if (!followPlayer)
    {
      AIState = 1;
      AIActionSpeed = idleWalkSpeed;
      if (AIState == 1 && !followPlayer)
      {
        // Walks for 3 seconds, then stands for 2 to 9 seconds; Random.Range with ints excludes the
        // upper bound.
        this.StartCoroutine_Auto(walktToStopForWhile());
        indexPointToGo = UnityEngine.Random.Range(0, waypoints.Length);
        target = waypoints[indexPointToGo];
      }
    }
  }

  public virtual IEnumerator walktToStopForWhile()
  {
    bool first45;
    first45 = true;
    yield return (object) new WaitForSeconds((float) 3);
    // Skips the pause if the player was spotted during the first 3 seconds, so a chase is not
    // stopped.
    if (!followPlayer)
    {
      if (((Behaviour) navAgent).enabled == first45)
        navAgent.Stop(true);
      AIState = 0;
      speed = 0;
      yield return (object) new WaitForSeconds((float) UnityEngine.Random.Range(2, 10));
      AIState = 1;
      speed = 2;
      if (((Behaviour) navAgent).enabled == first45)
        navAgent.Resume();
    }
  }

  public virtual void playMoveZombieSoundMove()
  {
    ((MonoBehaviour) this).Invoke("playMoveZombieSoundMove", UnityEngine.Random.Range(3f, 15f));
    if (AIState == 0 || AIState == 1 || AIState == 2)
      if (!((Component) this).audio.isPlaying)
      {
        walkAudioSource.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
        walkAudioSource.Play();
      }
  }

  public virtual IEnumerator fcFollowPlayer()
  {
    bool first46;
    first46 = true;
    AIState = 2;
    AIActionSpeed = actionWalkSpeed;
    // While the player is out of sight the agent keeps its last destination, because Update stops
    // updating it when lostPlayer is set.
    if (!this.CanSeeTarget())
    {
      lostPlayer = true;
      ((NavMeshAgent) navAgent).stoppingDistance = (float)0;
      AIState = 2;
      while (!((double) timeout <= 0) && !this.CanSeeTarget())
      {
        // The timeout only runs down once the zombie is within 1 unit of its current steering
        // point, so it searches at the last seen spot rather than counting down while still
        // walking there.
        if (!((double) disEndPath >= 1))
          timeout = timeout - Time.deltaTime;
        // Gives up once under 1 second remains, not at zero; with the default 10 this is about 9
        // seconds spent near the last seen position.
        if (!((double) timeout >= 1))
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
      if (((Behaviour) navAgent).enabled == first46)
      {
        ((NavMeshAgent) navAgent).SetDestination(target.position);
        ((NavMeshAgent) navAgent).stoppingDistance = stopDisOrig;
      }
      lostPlayer = false;
    }
  }

  public virtual IEnumerator forceToGo()
  {
    while ((double) AIVelicocity < 0.5f)
    {
      animator.SetFloat("Speed", (float)1, 0.1f, Time.deltaTime);
      yield return null;
    }
  }

  public virtual IEnumerator fcLostPlayer()
  {
    yield return (object) new WaitForSeconds((float)2);
    lostPlayer = true;
  }

  public virtual IEnumerator fcAIAllert()
  {
    if (!followPlayer)
    {
      if (((Behaviour) navAgent).enabled)
        ((NavMeshAgent) navAgent).Stop();
      AIState = 1;
      target = waypoints[UnityEngine.Random.Range(0, waypoints.Length)];
      yield return (object) new WaitForSeconds(0.2f);
      if (((Behaviour) navAgent).enabled)
        ((NavMeshAgent) navAgent).SetDestination(target.position);
      AIActionSpeed = idleWalkSpeed;
      if (((Behaviour) navAgent).enabled)
        ((NavMeshAgent) navAgent).Resume();
    }
  }

  public virtual void fcAttackToPlayer()
  {
    AIState = 3;
    AIActionSpeed = idleWalkSpeed;
    animationAttack = animator.GetFloat("attackAnimation");
    // Damage is only applied past 0.6 of the attack curve, and is re-applied every pass while
    // above it; with handDamage 25 each hit is between 13 and 25.
    if (!((double) animationAttack <= 0.60000002384185791))
      ((Component) playerTransform).SendMessage("ApplyDamage", (object) (float) UnityEngine.Random.Range(Mathf.Round(handDamage / 2), handDamage));
    if (!attackAudioSource.isPlaying)
    {
      attackAudioSource.clip = attackSopunds[UnityEngine.Random.Range(0, attackSopunds.Length)];
      attackAudioSource.Play();
    }
  }

  public virtual void Update()
  {
    bool first47;
    first47 = true;
    if (!disableEntite)
    {
            Vector3 targetDir;
            if (activeAIArea == first47)
      {
        targetDir = new Vector3(playerTarget.position.x, playerTarget.position.y, playerTarget.position.z) - ((Component) this).transform.position;
        angleToTarget = Vector3.Angle(targetDir, ((Component) this).transform.forward);
        // A 120 degree half-angle, which gives a 240 degree cone in front of the zombie; outside
        // it the player is not tested for sight at all.
        if ((double) Mathf.Abs(angleToTarget) >= 120)
          enterAIFow = false;
        else if (this.CanSeeTarget() == first47)
        {
          enterAIFow = true;
          followPlayer = true;
          target = playerTarget;
        }
      }
      else
        enterAIFow = false;
      if (AIState > 0)
        if ((double) AIVelicocity >= 0.30000001192092896 || (double) distanceToPlayer >= 2.5 || followPlayer != first47)
          speed = ((NavMeshAgent) navAgent).desiredVelocity.magnitude;
        else
          timeOfStay = timeOfStay + 0.1f;
      else
        speed = 0;
      if (((UnityEngine.Object) target == (UnityEngine.Object) null))
        return;
      // Frozen while lostPlayer is set, so the search heads for where the player was last seen.
      if (!lostPlayer && ((Behaviour) navAgent).enabled == first47)
        ((NavMeshAgent) navAgent).destination = target.position;
      if (((Behaviour) navAgent).enabled == first47)
        reamingDistance = ((NavMeshAgent) navAgent).remainingDistance;
      pathStatus = ((NavMeshAgent) navAgent).pathStatus;
      hasPath = ((NavMeshAgent) navAgent).hasPath;
      endOfPath = ((NavMeshAgent) navAgent).steeringTarget;
      disEndPath = Vector3.Distance(endOfPath, ((Component) this).transform.position);
      if (followPlayer == first47)
      {
        distanceToPlayer = Vector3.Distance(playerTarget.position, ((Component) this).transform.position);
        if ((double) distanceToPlayer >= AIStoppindDistane || lostPlayer)
        {
          AIAttack = false;
          animator.SetBool("Attack", AIAttack);
        }
        else if (this.CanSeeTarget() == first47)
        {
          AIAttack = true;
          animator.SetBool("Attack", AIAttack);
        }
      }
      Vector3 velocity = ((Component) this).transform.position - previousPosition;
      // Speed is measured from actual movement per frame rather than from the agent, since
      // OnAnimatorMove drives the motion.
      AIVelicocity = velocity.magnitude / Time.deltaTime;
      previousPosition = ((Component) this).transform.position;
      if ((double) reamingDistance < 1 && (double) AIVelicocity < 1)
      {
        speed = 0;
        if (followPlayer == first47 && (double) distanceToPlayer < 3.0999999046325684)
        {
          Yposition = ((Component) this).transform.position;
          YPlayer = playerTarget.position;
          // Covers the player standing more than 2 units above a stalled zombie within 3.1 units,
          // where the distance check above would not start an attack.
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
    bool @bool;
    @bool = true;
    // Root motion from the animator sets the agent's velocity, so walking speed follows the
    // animation, scaled by AIActionSpeed.
    navAgentVelocity = animator.deltaPosition / Time.deltaTime;
    // Skipped when that velocity is NaN (a frame with no time passing, as while paused), so one bad
    // frame does not get written back.
    if (!float.IsNaN(navAgentVelocity.x))
      ((NavMeshAgent) navAgent).velocity = navAgentVelocity;
    animator.speed = AIActionSpeed;
    if ((UnityEngine.Object) target == (UnityEngine.Object) playerTarget && this.CanSeeTarget() == @bool)
      this.RotateTowards(target.position);
  }

  public virtual void RotateTowards(Vector3 position)
  {
    Vector3 vector3_1 = position - transform.position;
    vector3_1.y = 0;
    // Under 0.1 units the look direction is too short to give a stable rotation.
    if (vector3_1.magnitude < 0.100000001490116)
            return;
    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vector3_1), rotationSpeed * Time.deltaTime);
    // Removes pitch and roll so the body stays upright.
    transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, (float)0);
  }

  public virtual void fcAIFow(bool _active)
  {
    bool first48;
    first48 = true;
    if (_active == first48)
      enterAIFow = true;
    if (!_active)
      enterAIFow = false;
    if (_active != first48 || this.CanSeeTarget() != first48)
      return;
    enterAIFow = true;
    followPlayer = true;
    target = playerTarget;
  }

  public virtual void GetWaypoints()
  {
    UnityScript.Lang.Array array = (UnityScript.Lang.Array) ((Component)waypointContainer).GetComponentsInChildren(typeof(Transform));
    // Index 0 is the container's own transform, which GetComponentsInChildren includes first.
    array.RemoveAt(0);
    waypoints = (Transform[])array.ToBuiltin(typeof(Transform));
  }

  public virtual void selectNextIndleWalkPoint()
  {
    ++indexPointToGo;
    // Wraps to the first waypoint after the last.
    if (indexPointToGo == waypoints.Length)
      indexPointToGo = 0;
    target = waypoints[indexPointToGo];
  }

  public virtual bool CanSeeTarget()
  {
    bool first49;
    first49 = true;
    if (activeAIArea == first49)
    {
      Vector3 position;
      position = default (Vector3);
      position.x = this.playerTarget.position.x;
      position.z = this.playerTarget.position.z;
      position.y = this.playerTarget.position.y + 0;
      Vector3 start;
      start = default (Vector3);
      start.x = ((Component) this).transform.position.x;
      start.z = ((Component) this).transform.position.z;
      // The ray starts 2 units above the zombie's pivot and ends at the player head transform; it
      // only counts as seeing if the first hit on the mask layers is that exact transform.
      start.y = (((Component) this).transform.position.y + 2);
      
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

  public virtual void ApplyDamageMain(float damage)
  {
    int num1 = 0;
    // Ignores hits once dead, so Detonate runs only once.
    if (!(this.hitPoints > (float) 0))
      return;
    // Sends a wandering zombie to a random waypoint when hit, so it reacts to damage taken out of
    // sight.
    this.StartCoroutine_Auto(this.fcAIAllert());
    this.hitPoints = (int) ((float) this.hitPoints - damage);
    if ((float) this.hitPoints <= 0.0)
    {
      this.StopAllCoroutines();
      this.Detonate();
    }
    if ((float) this.hitPoints > 0.0)
      return;
    // Clamps to zero after death so the value is never negative.
    int num2 = num1;
    this.hitPoints = (int) (float) num2;
  }

  public virtual void Detonate()
  {
    // Needs at least one death clip assigned.
    AudioSource currClipAt = (AudioSource) sceneControll.PlayClipAt(this.diedSounds[0], this.transform.position);
    currClipAt.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
    currClipAt.volume = UnityEngine.Random.Range(0.6f, 1f);
    ((Component) this.transform).SendMessageUpwards("fcAIKilled");
    // Destroy takes effect at the end of the frame, so the transform is still valid for the
    // ragdoll spawn below.
    Destroy((UnityEngine.Object) this.gameObject);
    sceneControll.sc.spawnRagdoll(this.zombieName, this.skinTexture, this.transform);
  }

  public static void CopyTransformsRecurse(Transform src, Transform dst)
  {
    // Copies the pose by matching child names; children with no match in src are left as they are.
    dst.position = src.position;
    dst.rotation = src.rotation;
    foreach (Transform obj in dst)
    {
      Transform transform = src.Find(((UnityEngine.Object) obj).name);
      if ((UnityEngine.Object) transform != (UnityEngine.Object) null)
      {
        AIZombieV2.CopyTransformsRecurse(transform, obj);
      }
    }
  }

  public virtual IEnumerator fcStopAIDoor()
  {
    bool first50;
    first50 = true;
    ((NavMeshAgent) this.navAgent).Stop(true);
    this.AIState = 0;
    this.speed = 0.0f;
    this.followPlayer = false;
    this.lostPlayer = false;
    this.target = this.waypoints[UnityEngine.Random.Range(0, this.waypoints.Length)];
    yield return (object)new WaitForSeconds((float) UnityEngine.Random.Range(2, 4));
    this.AIState = 1;
    this.speed = 2f;
    if (((Behaviour) this.navAgent).enabled == first50)
      ((NavMeshAgent) this.navAgent).Resume();
  }

  public virtual void setHitPointsEnable()
  {
    ((Component) ((Component) this.transform.root).transform).BroadcastMessage("setHitPointsBody", (object) this.maxHitPoints);
  }

  public virtual void endPlayerAI()
  {
    bool first51;
    first51 = true;
    if (((Behaviour) this.navAgent).enabled != first51)
      return;
    // The upper bound is exclusive, so the last waypoint is never chosen here.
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
    bool flag = true;
    // Resume is only called when enabling, since calling it on a disabled agent is not valid.
    this.navAgent.enabled = _active;
    if (_active != flag)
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
