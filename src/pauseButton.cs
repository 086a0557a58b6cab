using System;
using UnityEngine;

[Serializable]
public class pauseButton : MonoBehaviour
{
    public bool gamePause;

    public int platformType;

    public override void Awake()
    {
    }

    public override void Start()
    {
        // Only platform type 11 keeps this object active; every other platform hides it at start.
        this.platformType = selectPlatform.fcGetPlatform();
        if (this.platformType == 11)
        {
            ((Component)this).gameObject.SetActive(true);
        }
        else
        {
            ((Component)this).gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
    }
}
