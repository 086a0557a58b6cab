/*
 * Shows and wakes a group of enemies while the player is inside this trigger volume, by
 * broadcasting messages to every object under enemyGroup. Receivers are optional, so children
 * without the handlers are skipped. Start hides the renderers and turns off the box colliders.
 * Entry enables the AI, the colliders and the area flag, then shows the renderers after a delay,
 * and exit undoes all of it.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class AIAreaTrigger : MonoBehaviour
{
    public GameObject enemyGroup;
    public bool disableOnTriggerExitPlayer;
    public float activeRenderDelay;

    public AIAreaTrigger()
    {
        // Set here, so exit teardown is on unless the inspector value clears it.
        this.disableOnTriggerExitPlayer = true;
    }

    public virtual void Start()
    {
        this.enemyGroup.BroadcastMessage("fcRendererActive", false, SendMessageOptions.DontRequireReceiver);
        this.enemyGroup.BroadcastMessage("disableBoxCollider", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            this.enemyGroup.BroadcastMessage("fcEnableOnAI", SendMessageOptions.DontRequireReceiver);
            this.enemyGroup.BroadcastMessage("disableBoxCollider", true, SendMessageOptions.DontRequireReceiver);
            this.enemyGroup.BroadcastMessage("fcActiveAIArea", true, SendMessageOptions.DontRequireReceiver);
            // Renderers appear activeRenderDelay seconds after the AI is enabled; Unity runs this
            // handler as a coroutine because it returns IEnumerator.
            yield return new WaitForSeconds(this.activeRenderDelay);
            this.enemyGroup.BroadcastMessage("fcRendererActive", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && this.disableOnTriggerExitPlayer && !ingameMenu.im.gamePause)
        {
            this.enemyGroup.BroadcastMessage("fcDisableOnAI", SendMessageOptions.DontRequireReceiver);
            this.enemyGroup.BroadcastMessage("disableBoxCollider", false, SendMessageOptions.DontRequireReceiver);
            this.enemyGroup.BroadcastMessage("fcActiveAIArea", false, SendMessageOptions.DontRequireReceiver);
            // Teardown mirrors entry, but renderers go off at once with no delay, and an entry still
            // waiting to show them is dropped.
            this.StopAllCoroutines();
            this.enemyGroup.BroadcastMessage("fcRendererActive", false, SendMessageOptions.DontRequireReceiver);
        }
    }
}
