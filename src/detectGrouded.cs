/*
 * Keeps a collider on one of two probe points each physics step and reports its contacts into
 * FPSWalkerTouch.fw.grounded. setDetectFloorPlayerPoint switches between the standing and crouch
 * points. While the player is dead, collisions leave the grounded flag untouched.
 */
using UnityEngine;

[System.Serializable]
public class detectGrouded : MonoBehaviour
{
    public Transform detectPoint;
    public Transform detectPointCrouch;
    public Transform selectedPoint;
    public bool crouched;
    public bool detect;

    [System.NonSerialized]
    public static detectGrouded dg;

    public void Start()
    {
        detectGrouded.dg = this;
        this.selectedPoint = this.detectPoint;
    }

    public void FixedUpdate()
    {
        // Runs in FixedUpdate so the probe moves in step with the physics that raise its collision
        // callbacks.
        this.transform.position = this.selectedPoint.transform.position;
    }

    public void OnCollisionStay()
    {
        if (!FPSWalkerTouch.fw.playerDead)
        {
            FPSWalkerTouch.fw.grounded = true;
            this.detect = true;
        }
    }

    public void OnCollisionEnter()
    {
        if (!FPSWalkerTouch.fw.playerDead)
        {
            FPSWalkerTouch.fw.grounded = true;
            this.detect = true;
        }
    }

    public void OnCollisionExit()
    {
        if (!FPSWalkerTouch.fw.playerDead)
        {
            FPSWalkerTouch.fw.grounded = false;
            this.detect = false;
        }
    }

    /// <summary>
    /// Each call flips the state, so calls must pair with real crouch and stand changes to keep the
    /// probe on the right point.
    /// </summary>
    public void setDetectFloorPlayerPoint()
    {
        if (!this.crouched)
        {
            this.crouched = true;
            this.selectedPoint = this.detectPointCrouch;
        }
        else
        {
            this.crouched = false;
            this.selectedPoint = this.detectPoint;
        }
    }
}
