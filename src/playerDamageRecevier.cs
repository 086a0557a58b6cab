/*
 * Holds the player's hit points and runs the hurt and death sequences; Awake publishes the
 * instance as pdr for other scripts. ApplyDamage is a coroutine: a nonfatal hit shows blood and
 * plays a hurt sound, while a fatal one disables walking, weapons and GUI, spawns the death camera
 * at the main camera's pose and finally broadcasts endPlayerAI. Health changes are passed on to
 * healthBarIcon.hb.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerDamageRecevier : MonoBehaviour
{
    public bool godMode;
    public string godText = "OFF";
    public int hitPoints;
    public int origHitPoints;
    public AudioClip dieSound;
    public GameObject textHealth;
    public AudioClip[] hurtSounds;
    public AudioSource hurtAudioSource;
    public int hitPointsMax;
    public GameObject mainCamera;
    public GameObject deathCamera;
    public int difficulty = 1;

    [System.NonSerialized]
    public static playerDamageRecevier pdr;

    public bool showGodMode;

    public void Awake()
    {
        playerDamageRecevier.pdr = this;
    }

    public IEnumerator ApplyDamage(float damage)
    {
        // Damage is ignored while the game is paused with timeScale 0, though the health bar is
        // still refreshed.
        if (Time.timeScale != 0)
        {
            // A player already at 0 returns here without a health bar refresh, so further hits
            // cannot restart the death sequence.
            if (!(this.hitPoints > 0)) yield break;

            // The result is truncated: 100 − 12.7 = 87.3 stores 87. In god mode hit points stay
            // unchanged.
            if (!this.godMode) this.hitPoints = (int)(this.hitPoints - damage);

            if (!(this.hitPoints > 0))
            {
                this.hitPoints = 0;

                this.StartCoroutine(bloodyScreen.bscr.fcSetBloodyScreen());

                this.hurtAudioSource.clip = this.hurtSounds[Random.Range(0, this.hurtSounds.Length)];
                this.hurtAudioSource.Play();

                this.StartCoroutine(bloodyScreen.bscr.fcDeathEndBloodyScreen());

                this.transform.root.BroadcastMessage("fcDisableWalk", true);
                weaponManager.wm.fcDisableWeaponsObject();

                this.StartCoroutine(ingameMenu.im.fcDeathPlayerMenu());

                // The waits stage the death: GUI and AI shutdown after 0.05 s, the death camera
                // 0.2 s later and endPlayerAI 1.5 s after that, 1.75 s in all before the health
                // bar updates.
                yield return new WaitForSeconds(0.05f);

                this.transform.root.BroadcastMessage("disableGUI", false);
                this.transform.root.BroadcastMessage("fcDisableShootingAI", SendMessageOptions.DontRequireReceiver);
                this.transform.rigidbody.drag = 1.0f;

                yield return new WaitForSeconds(0.2f);

                GameObject clone = (GameObject)Object.Instantiate(this.deathCamera, this.mainCamera.transform.position, this.mainCamera.transform.rotation);
                // Parenting under the main camera's root puts the death camera in the hierarchy
                // that its own Start broadcast reaches.
                clone.transform.parent = this.mainCamera.transform.root;

                yield return new WaitForSeconds(1.5f);

                this.transform.root.BroadcastMessage("endPlayerAI", SendMessageOptions.DontRequireReceiver);
            }

            // Skipped while a hurt clip is still playing, so rapid hits do not restart the sound
            // and blood every time.
            if (this.hitPoints > 0 && !this.hurtAudioSource.isPlaying)
            {
                this.StartCoroutine(bloodyScreen.bscr.fcSetBloodyScreen());

                this.hurtAudioSource.clip = this.hurtSounds[Random.Range(0, this.hurtSounds.Length)];
                this.hurtAudioSource.Play();
            }
        }

        healthBarIcon.hb.fcUpdateHealth();
    }

    public void Start()
    {
        this.hurtAudioSource = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
        this.hurtAudioSource.playOnAwake = false;
    }

    public void Update()
    {
    }

    public void AddHealth(int _amout)
    {
        this.hitPoints += _amout;

        // Capped at origHitPoints, not hitPointsMax: with 100 original points, 90 + 25 gives 100.
        if (this.hitPoints > this.origHitPoints)
            this.hitPoints = this.origHitPoints;

        healthBarIcon.hb.fcUpdateHealth();
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody)
        {
        }
    }

    public void fcSaveGame(int point)
    {
    }

    public void fcLoadGame(int point)
    {
    }

    public void fcSetPlayerHealt(int _health)
    {
        // Stored as given, with no cap.
        this.hitPoints = _health;

        healthBarIcon.hb.fcUpdateHealth();
    }
}
