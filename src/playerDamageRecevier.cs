using ImV = System;
using ImU = UnityEngine;
using ImI = System.Collections;

[System.Serializable]
public class playerDamageRecevier : ImU.MonoBehaviour
{
    public bool godMode;
    public string godText = "OFF";
    public int hitPoints;
    public int origHitPoints;
    public ImU.AudioClip dieSound;
    public ImU.GameObject textHealth;
    public ImU.AudioClip[] hurtSounds;
    public ImU.AudioSource hurtAudioSource;
    public int hitPointsMax;
    public ImU.GameObject mainCamera;
    public ImU.GameObject deathCamera;
    public int difficulty = 1;

    [System.NonSerialized]
    public static playerDamageRecevier pdr;

    public bool showGodMode;

    public new void Awake()
    {
        playerDamageRecevier.pdr = this;
    }

    public ImI.IEnumerator ApplyDamage(float damage)
    {
        int deadHitPoints = 0;

        // Damage is ignored while time is paused, but the health bar is still refreshed at the
        // end.
        if (ImU.Time.timeScale != 0)
        {
            // A player already at 0 hit points takes no further damage, so the death sequence runs
            // only once.
            if (!(this.hitPoints > 0)) yield break;

            // God mode skips the subtraction but still plays hurt feedback. Fractional damage is
            // truncated, so 10.7 damage from 100 leaves 89.
            if (!this.godMode) this.hitPoints = (int)(this.hitPoints - damage);

            if (!(this.hitPoints > 0))
            {
                // Negative hit points are clamped to 0 before the death sequence starts.
                this.hitPoints = deadHitPoints;

                this.StartCoroutine(bloodyScreen.bscr.fcSetBloodyScreen());

                // Random.Range with ints excludes the upper bound, so every index is valid. An
                // empty hurtSounds array would throw here.
                this.hurtAudioSource.clip = this.hurtSounds[ImU.Random.Range(0, this.hurtSounds.Length)];
                this.hurtAudioSource.Play();

                this.StartCoroutine(bloodyScreen.bscr.fcDeathEndBloodyScreen());

                ((ImU.Component)((ImU.Component)this).transform.root).BroadcastMessage("fcDisableWalk", true);
                weaponManager.wm.fcDisableWeaponsObject();

                this.StartCoroutine(ingameMenu.im.fcDeathPlayerMenu());

                // The short waits spread the steps out: the GUI and AI shut down after about 0.05
                // s, and the death camera appears 0.2 s later.
                yield return new ImU.WaitForSeconds(0.05f);

                ((ImU.Component)((ImU.Component)this).transform.root).BroadcastMessage("disableGUI", false);
                ((ImU.Component)((ImU.Component)this).transform.root).BroadcastMessage("fcDisableShootingAI", ImU.SendMessageOptions.DontRequireReceiver);
                ((ImU.Component)((ImU.Component)this).transform).rigidbody.drag = 1.0f;

                yield return new ImU.WaitForSeconds(0.2f);

                ImU.GameObject clone = (ImU.GameObject)ImU.Object.Instantiate(this.deathCamera, this.mainCamera.transform.position, this.mainCamera.transform.rotation);
                // The death camera is parented under the main camera's root, so its Start
                // broadcast reaches the scripts under the player.
                clone.transform.parent = this.mainCamera.transform.root;

                // endPlayerAI is sent 1.5 s after the death camera appears.
                yield return new ImU.WaitForSeconds(1.5f);

                ((ImU.Component)((ImU.Component)this).transform.root).BroadcastMessage("endPlayerAI", ImU.SendMessageOptions.DontRequireReceiver);
            }

            // A living player only gets new hurt feedback once the previous hurt sound has
            // finished, which stops the sounds from stacking.
            if (this.hitPoints > 0 && !this.hurtAudioSource.isPlaying)
            {
                this.StartCoroutine(bloodyScreen.bscr.fcSetBloodyScreen());

                this.hurtAudioSource.clip = this.hurtSounds[ImU.Random.Range(0, this.hurtSounds.Length)];
                this.hurtAudioSource.Play();
            }
        }

        healthBarIcon.hb.fcUpdateHealth();
    }

    public new void Start()
    {
        // The hurt AudioSource is created in Start, so ApplyDamage calls made before Start would
        // find it null.
        this.hurtAudioSource = (ImU.AudioSource)((ImU.Component)this).gameObject.AddComponent(typeof(UnityEngine.AudioSource));
        this.hurtAudioSource.playOnAwake = false;
    }

    public new void Update()
    {
    }

    public void AddHealth(int _amout)
    {
        // Health is capped at origHitPoints rather than hitPointsMax. Negative amounts are not
        // clamped at 0.
        this.hitPoints += _amout;

        if (this.hitPoints > this.origHitPoints)
            this.hitPoints = this.origHitPoints;

        healthBarIcon.hb.fcUpdateHealth();
    }

    public new void OnCollisionEnter(ImU.Collision collision)
    {
        if ((bool)collision.rigidbody)
        {
        }
    }

    public void fcSaveGame(int _point)
    {
        int point = _point;
    }

    public void fcLoadGame(int _point)
    {
        int point = _point;
    }

    public void fcSetPlayerHealt(int _health)
    {
        // Sets health directly with no clamping.
        this.hitPoints = _health;

        healthBarIcon.hb.fcUpdateHealth();
    }
}
