/*
 * On Start, sends its own transform as setPlayerTargetDeath to every component under its root.
 */
using UnityEngine;

[System.Serializable]
public class deathCamera : MonoBehaviour
{
    public void Start()
    {
        transform.root.BroadcastMessage("setPlayerTargetDeath", transform, SendMessageOptions.DontRequireReceiver);
    }

    public void Update()
    {
    }
}
