/*
 * Reports the player entering and leaving this trigger collider to this object and its parents as
 * fcPlayerEnter(true) or fcPlayerEnter(false), which switches the sentry gun's targeting on and
 * off.
 */
using UnityEngine;
public class sentryGunAITriggerActive : MonoBehaviour
{
    public bool playerEnter;

    void Start()
    {

    }
    //---------------------------------------------------------------------------------------------------

    void Update()
    {
    }
    //---------------------------------------------------------------------------------------------------

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player count, and the exit handler uses the same test.
        if (other.CompareTag("Player"))
        {
            playerEnter = true;
            transform.transform.SendMessageUpwards("fcPlayerEnter", playerEnter);
        }

    }
    //---------------------------------------------------------------------------------------------------

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerEnter = false;
            transform.transform.SendMessageUpwards("fcPlayerEnter", playerEnter);
        }

    }


}
