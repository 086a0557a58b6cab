using System;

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
