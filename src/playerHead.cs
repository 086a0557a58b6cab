/*
 * Carries no behaviour: Start and Update are both empty.
 */
using UnityEngine;

[System.Serializable]
public class playerHead : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }
}
