/*
 * Lets the player mount a gun from a use area. Entering the trigger shows the use icon. A touch
 * released on the icon, or the Use button, snaps the player to playerRightPoint, hides other UI
 * and weapons, and broadcasts fcDeviceAreaActivate and fcPlayerMounted(true) to the gun. Leaving
 * the trigger undoes this, unless the game is paused or stopTemporaryExit is set during the 0.2
 * seconds after a snap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class sentryGunTrigger : MonoBehaviour
{
    public int platformType;
    public GUITexture useIconTexture;
    public bool iconActiveted;
    public bool playerStay;
    public Transform playerRightPoint;
    public Transform playerTransform;

    public bool playerMouted;

    public GameObject objectRoot;

    /// <summary>
    /// True for 0.2 seconds after a snap, so exit events in that window are ignored.
    /// </summary>
    public bool stopTemporaryExit;

    void Start()
    {
    }
    //---------------------------------------------------------------------------------------------------

    void Update()
    {
        if (iconActiveted)
        {
            int touchCount = Input.touchCount;
            for (int i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                // Only a touch that ends over the icon counts. The return stops checking further
                // touches and the Use button for this frame.
                if (useIconTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
                {
                    StartCoroutine(setPlayerRightPosition());


                    objectRoot.BroadcastMessage("fcDeviceAreaActivate", true);
                    // The touch path sends fcDeviceAreaActivate to the player by message. The Use
                    // path calls touchControll.tc.fcDeviceAreaActivate directly.
                    playerTransform.BroadcastMessage("fcDeviceAreaActivate", true);
                    useIcon.ui.disableGUIShowIcon(false);
                    crossHairPosition.chp.disableGUI(false);
                    weaponManager.wm.disableWeapons();

                    playerMouted = true;
                    objectRoot.BroadcastMessage("fcPlayerMounted", true);

                    return;
                }
            }
            if (Input.GetButtonDown("Use"))
            {
                StartCoroutine(setPlayerRightPosition());
                objectRoot.BroadcastMessage("fcDeviceAreaActivate", true);
                touchControll.tc.fcDeviceAreaActivate(true);
                useIcon.ui.disableGUIShowIcon(false);
                crossHairPosition.chp.disableGUI(false);
                weaponManager.wm.disableWeapons();

                playerMouted = true;
                objectRoot.BroadcastMessage("fcPlayerMounted", true);
            }
        }
    }
    //---------------------------------------------------------------------------------------------------

    void OnTriggerEnter(Collider other)
    {
        // The icon is offered only while the player is not already mounted.
        if (other.CompareTag("Player") && !playerMouted)
        {
            useIcon.ui.disableGUIShowIcon(true);
            iconActiveted = true;
        }

    }
    //---------------------------------------------------------------------------------------------------

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && !ingameMenu.im.gamePause && !stopTemporaryExit)
        {
            iconActiveted = false;


            // Mounted state is only undone if the player had mounted. The icon and the mount flag
            // are reset either way.
            if (playerMouted)
            {
                objectRoot.BroadcastMessage("fcDeviceAreaActivate", false);
                touchControll.tc.fcDeviceAreaActivate(false);
                crossHairPosition.chp.disableGUI(true);
                // Sends fcExitSentryGun to this object and its parents.
                transform.transform.SendMessageUpwards("fcExitSentryGun");
                weaponManager.wm.enableWeapons();
            }
            useIcon.ui.disableGUIShowIcon(false);

            playerMouted = false;
            objectRoot.BroadcastMessage("fcPlayerMounted", false);
        }

    }
    //---------------------------------------------------------------------------------------------------

    public virtual void setControll(int _platform)
    {
        platformType = _platform;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcSetUseIcon(GUITexture _icon)
    {
        useIconTexture = _icon;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual IEnumerator setPlayerRightPosition()
    {
        // With no player transform set, nothing moves and stopTemporaryExit stays false.
        if (playerTransform != null)
        {
            stopTemporaryExit = true;

            touchControll.tc.fcSetMiniGun(objectRoot.transform);

            // Only x and z are copied, so the player keeps their height. The next line copies only
            // the yaw.
            playerTransform.position = new Vector3(playerRightPoint.transform.position.x, playerTransform.position.y, playerRightPoint.transform.position.z);

            playerTransform.eulerAngles = new Vector3(playerTransform.eulerAngles.x, playerRightPoint.eulerAngles.y, playerTransform.eulerAngles.z);
            yield return new WaitForSeconds(0.2f);
            stopTemporaryExit = false;
        }
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcSetPlayerTarget(Transform _tr)
    {
        playerTransform = _tr;
    }
}
