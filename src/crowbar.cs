/*
 * Plays a melee weapon's swing animation and sound from the held trigger. Each enable passes -1 to
 * both HUD counters, hides the mesh for 0.1 seconds and sets draw for 0.5 seconds, during which
 * Fire still drives the animation but plays no sound. controllType is set from outside through
 * setControll, and at its default of 0 the Fire1 button is read.
 */
using System;
using UnityEngine;

[Serializable]
public class crowbar : MonoBehaviour
{
    public Animator animator;

    //controll type
    public int controllType;

    //play sound
    public AudioClip fireSound;

    //audio source	
    public AudioSource audioSource;

    //weapon draw
    public bool draw;

    //weapon mesh
    public SkinnedMeshRenderer crowbarObject;

    //set weapon
    public virtual void Start()
    {
        animator = (Animator)gameObject.GetComponent(typeof(Animator));
        audioSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));

        audioSource.clip = fireSound;

        animator.SetBool("Draw", true);
    }

    public virtual void OnEnable()
    {
        //show weapon on HUD
        if (hudWeaponsNumbers.hwn != null)
        {
            hudWeaponsNumbers.hwn.numbersToGUIHUD1(-1);
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(-1);
        }

        //disable weapon mesh
        crowbarObject.enabled = false;
        StartCoroutine(showMesh());

        // OnEnable runs before Start on the first enable, so the animator is fetched here too, or
        // the SetBool below could hit an unassigned field.
        animator = (Animator)gameObject.GetComponent(typeof(Animator));


        animator.SetBool("Draw", true);
        StartCoroutine(endDraw());
    }

    public virtual System.Collections.IEnumerator endDraw()
    {
        draw = true;
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("Draw", false);
        draw = false;
    }

    public virtual System.Collections.IEnumerator showMesh()
    {
        yield return new WaitForSeconds(0.1f);
        crowbarObject.enabled = true;
    }

    //update method 
    public virtual void Update()
    {

        //if mobile version button down
        if (controllType == 1)
        {
            // Fire runs every frame with true or false, so letting go of the trigger clears the
            // Fire parameter.
            if (touchControll.firing == 1)
                Fire(true);
            else
                Fire(false);
        }

        //if pc version button down
        if (controllType == 0)
        {
            if (Input.GetButton("Fire1"))
                Fire(true);
            else
                Fire(false);
        }

    }

    //controll type
    public virtual void setControll(int _controllType)
    {
        controllType = _controllType;
    }

    //fire method
    public virtual void Fire(bool _fire)
    {
        animator.SetBool("Fire", _fire);

        if (_fire && !draw)
        {
            // The sound starts only when the source is idle, so a held trigger replays the clip as
            // each play ends instead of restarting it every frame.
            if (!audioSource.isPlaying)
                audioSource.Play();
        }
    }
}
