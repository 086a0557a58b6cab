using UnityEngine;

/// <summary>
/// Look for touch and mouse. touchControll hands it the touch delta with SetInput and calls
/// CustomUpdate once a frame; on PC it reads the Mouse X / Mouse Y axes itself. MouseX turns its
/// object (the body) about y, MouseY tilts its object (the camera) about x.
/// </summary>
[System.Serializable]
public class MouseLookTouch : MonoBehaviour
{
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public float rotationX;
	public float rotationY;
	public Vector2 lookInput;
	public float sensitivity;
	public bool stopMovingCamera;
	public int platformType;

	public void Awake()
	{
		platformType = selectPlatform.fcPlatformType();

		// The menu's controls page saves 0.1 to 1.0; 0.3 until it is first saved.
		sensitivity = PlayerPrefs.GetFloat("SensitivityData", 0.3f);
	}

	public void SetInput(Vector2 _delta)
	{
		// A touch pixel counts as a tenth of a mouse axis unit, as the mouse axes scale pixels by
		// default, so one pair of sensitivities serves both.
		lookInput = _delta * 0.1f;
	}

	public void CustomUpdate()
	{
		if (stopMovingCamera) return;

		if (platformType == 0)
			lookInput = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));

		float x = lookInput.x * sensitivityX * sensitivity;
		float y = lookInput.y * sensitivityY * sensitivity;

		if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(new Vector3(0, x, 0));
		}
		else
		{
			rotationY += y;
			if (rotationY < minimumY) rotationY = minimumY;
			if (rotationY > maximumY) rotationY = maximumY;

			rotationX = transform.localEulerAngles.y;
			if (axes == RotationAxes.MouseXAndY) rotationX += x;

			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
	}

	public void fcStopMovingCamera(bool _stop)
	{
		stopMovingCamera = _stop;
	}
}
