/*
 * Keeps this object active only when selectPlatform.fcGetPlatform returns 11, and deactivates it
 * otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class pauseButton : MonoBehaviour
{
    public bool gamePause;

    public int platformType;

    public void Awake()
    {
    }

    public void Start()
    {
        // The platform is checked only once, at Start.
        this.platformType = selectPlatform.fcGetPlatform();
        if (this.platformType == 11)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Update()
    {
    }
}
