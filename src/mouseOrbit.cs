using System;
using UnityEngine;

[System.Serializable]
public enum DesiredAxis
{
    X,
    Y,
    Z
}

[System.Serializable]
public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}

/// <summary>
/// Aims the mounted minigun. touchControll broadcasts the touch delta to it with AddRotation; on PC
/// the mouse axes turn it while it is manned. x turns it about up, y about its right axis.
/// </summary>
[System.Serializable]
public class mouseOrbit : MonoBehaviour
{
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 6f;
    public float sensitivityY = 6f;
    public float minimumY = -30f;
    public float maximumY = 30f;
    public float rotationX;
    public float rotationY;
    public Vector3 startAngles;
    public bool deviceActive;
    public int platformType;

    public void Awake()
    {
        platformType = selectPlatform.fcPlatformType();
        startAngles = transform.localEulerAngles;
    }

    public void Update()
    {
        // A pixel of mouse travel (0.1 on the axes) turns about as far as touchControll's 0.6 of a
        // touch pixel; y is inverted the same way.
        if (platformType == 0 && deviceActive)
            AddRotation(new Vector2(Input.GetAxis("Mouse X") * sensitivityX, -Input.GetAxis("Mouse Y") * sensitivityY));
    }

    public void AddRotation(Vector2 _delta)
    {
        if (axes != RotationAxes.MouseY) rotationX += _delta.x;
        if (axes != RotationAxes.MouseX) rotationY += _delta.y;

        if (rotationY < minimumY) rotationY = minimumY;
        if (rotationY > maximumY) rotationY = maximumY;

        transform.localEulerAngles = startAngles + new Vector3(rotationY, rotationX, 0);
    }

    public void fcDeviceAreaActivate(bool _active)
    {
        deviceActive = _active;
    }

    public void fcExitSentryGun()
    {
        deviceActive = false;
    }
}
