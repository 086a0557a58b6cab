/*
 * The collision callback exists but has an empty body, so contacts do nothing.
 */
using UnityEngine;

[System.Serializable]
public class simpleDetectCollision : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnCollisionStay(Collision other)
    {
    }
}
