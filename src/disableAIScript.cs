/*
 * Starts an enemy dormant by switching off its AIZombieV2, Animator and NavMeshAgent in Awake, and
 * fcEnableOnAI switches all three back on.
 */
using System;
using UnityEngine;

[Serializable]
public class disableAIScript : MonoBehaviour
{
    public AIZombieV2 AIScript;
    public NavMeshAgent navAgent;
    public Animator animator;
    

    public virtual void Awake()
    {
        // All three components are looked up on this same GameObject.
        AIScript = (AIZombieV2)gameObject.GetComponent(typeof(AIZombieV2));
        navAgent = (NavMeshAgent)gameObject.GetComponent(typeof(NavMeshAgent));
        animator = (Animator)gameObject.GetComponent(typeof(Animator));

        fcDisableOnAI();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void fcDisableOnAI()
    {
        AIScript.enabled = false;
        animator.enabled = false;
        navAgent.enabled = false;
    }

    public virtual void fcEnableOnAI()
    {
        AIScript.enabled = true;
        animator.enabled = true;
        navAgent.enabled = true;
    }
}
