/*
 * Turns raw touches into first-person input each frame: a floating stick on the left half drives
 * FPSWalkerTouch, a drag on the right half feeds both MouseLookTouch components, horizontal swipes
 * over the weapons button change weapons, and double taps jump. Fire, crouch, reload and zoom
 * buttons are hit-tested per touch; fire sets the static firing flag, the rest call
 * weaponManager.wm or broadcast. Stick ownership is tracked by fingerId so several fingers work at
 * once. Start must run before Update, since it fills the screen rectangles and the weapon area.
 */
using UnityEngine;

[System.Serializable]
public class touchControll : MonoBehaviour
{
	public int touchZoneWidth = 60;
	public int touchZoneHeight = 60;
	private bool leftStickDown;
	private bool rightStickDown;
	public Rect leftStickBounds;
	public Vector2 leftStickCenter;
	/// <summary>
	/// -1 means no finger owns that stick.
	/// </summary>
	private int leftStickTouchId = -1;
	private int rightStickTouchId = -1;
	public FPSWalkerTouch fpsWalker;
	public MouseLookTouch look1;
	public MouseLookTouch look2;
	public Rect leftMoveScreen = new Rect(0, 0, 0, 0);
	public Rect rightLookScreen = new Rect(0, 0, 0, 0);
	public int screenWidth;
	public int screenHeight;
	public float screenDPI;

	[System.NonSerialized]
	public static int firing;

	public int movingCamera;
	public GUITexture guiFireButton;
	public GUITexture guiCrouchButton;
	public GUITexture guiWeaponsButton;
	public GUITexture guiZoomButton;
	public GUITexture guiReloadButton;
	public Vector2 weaponBegan;
	public Vector2 weaponEnd;
	public int tapCount;
	public float tapTimeWindow;
	public float tapTimeDelta = 0.3f;
	public Vector2 touchXY;
	public bool deviceArea;
	public bool stopRotate;

	[System.NonSerialized]
	public static touchControll tc;

	public Transform miniGunDevice;
	public float jumpFirstTime;
	public float jumpSecondTime;
	public float jumpDeltaTime;
	public float jumpTimeWindow = 0.3f;
	public Vector2 firstTouch;
	public Vector2 secondTouch;
	public Rect secondTouchArea;
	public Rect guiWeaponArea;
	public bool weaponSwitched;

	public void Start()
	{
		touchControll.tc = this;

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;

		// Landscape is requested; if Screen still reports portrait, the sizes are swapped so width
		// is the long side.
		if (this.screenHeight > this.screenWidth)
		{
			this.screenWidth = Screen.height;
			this.screenHeight = Screen.width;
		}

		this.screenDPI = Screen.dpi;

		if (this.screenDPI == 0) this.screenDPI = 100;

		// The stick zone is 0.7 inch square: 70 pixels at the fallback 100 DPI.
		this.touchZoneWidth = (int)(this.screenDPI * 0.7f);
		this.touchZoneHeight = (int)(this.screenDPI * 0.7f);

		this.leftMoveScreen = new Rect(0, 0, this.screenWidth / 2, this.screenHeight);

		this.leftStickBounds = new Rect(0, 0, this.touchZoneWidth, this.touchZoneHeight);

		// Enlarged hit area around the weapons button: an inset of (100, 100, 40, 40) becomes (80,
		// 80, 60, 60).
		this.guiWeaponArea = new UnityEngine.Rect(this.guiWeaponsButton.pixelInset.x -
			this.guiWeaponsButton.pixelInset.height / 2, this.guiWeaponsButton.pixelInset.y -
			this.guiWeaponsButton.pixelInset.height / 2, this.guiWeaponsButton.pixelInset.width +
			this.guiWeaponsButton.pixelInset.width / 2, this.guiWeaponsButton.pixelInset.height +
			this.guiWeaponsButton.pixelInset.height / 2);
	}

	public void Update()
	{
		int count = Input.touchCount;

		for (int i = 0; i < count; ++i)
		{
			Touch touch = Input.GetTouch(i);

			if (this.guiWeaponArea.Contains(touch.position) && Time.timeScale != 0)
			{
				if (touch.phase == TouchPhase.Began)
				{
					this.weaponSwitched = false;
					this.weaponBegan = touch.position;
				}

				// A horizontal drift of more than 10 pixels from the touch start picks the next
				// (+1) or previous (−1) weapon; weaponSwitched blocks repeats until the finger
				// rests or a new touch begins.
				if (this.weaponSwitched == false && touch.phase == TouchPhase.Moved)
				{
					this.weaponEnd = touch.position;

					if (this.weaponEnd.x > this.weaponBegan.x + 10)
					{
						weaponManager.wm.selectWeaponTouch(1);

						this.weaponSwitched = true;
					}
					else if (this.weaponEnd.x < this.weaponBegan.x - 10)
					{
						weaponManager.wm.selectWeaponTouch(-1);

						this.weaponSwitched = true;
					}
				}

				if (this.weaponSwitched && touch.phase == TouchPhase.Stationary)
					this.weaponSwitched = false;
			}

			// Double taps are tracked only when no weapon is firing or reloading and the touch is
			// off the fire, zoom and reload buttons.
			if (!weaponManager.wm.isFiring && !weaponManager.wm.isReolading &&
				this.guiFireButton.HitTest(touch.position) == false &&
				this.guiZoomButton.HitTest(touch.position) == false &&
				this.guiReloadButton.HitTest(touch.position) == false)
			{
				if (touch.phase == TouchPhase.Ended && this.tapCount == 0)
				{
					this.jumpFirstTime = Time.time;

					this.tapCount = 1;

					this.firstTouch = touch.position;

					// The second-tap zone is one fire-button size, shifted back by an eighth: with
					// a 40-pixel button it spans from 5 pixels left and below to 35 right and
					// above the first tap.
					this.secondTouchArea = new UnityEngine.Rect(this.firstTouch.x - this.guiFireButton.pixelInset.width / 8,
						this.firstTouch.y - this.guiFireButton.pixelInset.height / 8,
						this.guiFireButton.pixelInset.width,
						this.guiFireButton.pixelInset.height);
				}
				else if (touch.phase == TouchPhase.Began && this.tapCount == 1)
				{
					this.jumpSecondTime = Time.time;

					this.jumpDeltaTime = this.jumpSecondTime - this.jumpFirstTime;

					this.secondTouch = touch.position;

					if (this.secondTouchArea.Contains(this.secondTouch) &&
						this.jumpDeltaTime < this.jumpTimeWindow)
					{
						this.StartCoroutine(FPSWalkerTouch.fw.touchJump());
					}

					// Reset whether or not the jump fired, so a late or distant second tap starts
					// nothing and the next release begins a new pair.
					this.tapCount = 0;
				}
			}

			if (this.guiCrouchButton.HitTest(touch.position) &&
				Time.timeScale != 0 && touch.phase == TouchPhase.Ended)
			{
				this.transform.BroadcastMessage("touchCrouch");
			}

			if (this.guiReloadButton.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
			{
				weaponManager.wm.fcRealoadActualWeapon();
			}

			if (this.guiZoomButton.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
			{
				weaponManager.wm.touchZoomWeapon();
			}

			if (this.guiFireButton.HitTest(touch.position))
			{
				// A camera drag in progress keeps firing from being set.
				if (this.movingCamera == 0)
					touchControll.firing = 1;
			}

			if (touch.phase == TouchPhase.Began)
			{
				// Pressing the crouch or zoom buttons, or a second finger while the stick is held,
				// does not re-centre the stick.
				if (this.leftStickDown == false && this.leftMoveScreen.Contains(touch.position) && this.guiCrouchButton.HitTest(touch.position) == false &&
					this.guiZoomButton.HitTest(touch.position) == false)
				{
					// Floating stick: the zone is recentred on the new touch, so such a touch
					// always lands inside it.
					this.leftStickBounds = new Rect(touch.position.x - this.touchZoneWidth * 0.5f,
						touch.position.y - this.touchZoneHeight * 0.5f, this.touchZoneWidth, this.touchZoneHeight);

					this.leftStickCenter = new Vector2(touch.position.x, touch.position.y);
				}

				if (this.leftStickDown == false)
				{
					this.leftStickDown = this.IsThumbInsideBounds(touch.position, this.leftStickBounds);

					if (this.leftStickDown)
					{
						this.leftStickTouchId = touch.fingerId;
						// continue keeps the finger that claimed the left stick from also becoming
						// the look finger.
						continue;
					}
				}

				if (this.rightStickDown == false)
				{
					// Any new touch outside the left half becomes the look finger when none is
					// held.
					this.rightStickDown = !this.IsThumbInsideBounds(touch.position, this.leftMoveScreen);

					if (this.rightStickDown)
						this.rightStickTouchId = touch.fingerId;
				}
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				if (this.leftStickDown && this.leftStickTouchId == touch.fingerId)
				{
					// The offset is in raw pixels, so anything past one pixel is normalised to a
					// unit direction: 30 right and 40 up gives (0.6, 0, 0.8).
					Vector2 normThumb = touch.position - this.leftStickCenter;

					Vector3 moveInput =
						new Vector3(normThumb.x, 0, normThumb.y);

					if (moveInput.sqrMagnitude > 1)
						moveInput.Normalize();

					this.fpsWalker.SetMoveDirection(moveInput);
				}

				// Drags over the weapon area do not turn the camera.
				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId &&
					this.guiWeaponArea.Contains(touch.position) == false)
				{
					if (this.stopRotate == false)
					{
						// look around
						this.look1.SetInput(this.FixDeltaTime(touch));
						this.look2.SetInput(this.FixDeltaTime(touch));
					}

					this.movingCamera = 1;

					// With deviceArea on, the drag also turns miniGunDevice, scaled by 0.6 with y
					// inverted.
					if (this.deviceArea)
					{
						this.touchXY.x = this.FixDeltaTime(touch).x * 0.6f;
						this.touchXY.y = -(this.FixDeltaTime(touch).y * 0.6f);

						this.miniGunDevice.BroadcastMessage("AddRotation", this.touchXY);
					}
				}
			}
			else if (touch.phase == TouchPhase.Stationary)
			{
				// Look input is zeroed while the look finger rests.
				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId)
				{
					this.look1.SetInput(Vector2.zero);
					this.look2.SetInput(Vector2.zero);
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Lifting or cancelling a stick finger releases that stick, zeroes its input and
				// frees the id.
				if (this.leftStickDown && this.leftStickTouchId == touch.fingerId)
				{
					this.leftStickDown = false;

					this.fpsWalker.SetMoveDirection(Vector3.zero);

					this.leftStickTouchId = -1;
				}

				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId)
				{
					this.rightStickDown = false;

					this.look1.SetInput(Vector2.zero);
					this.look2.SetInput(Vector2.zero);

					this.rightStickTouchId = -1;

					this.movingCamera = 0;
					touchControll.firing = 0;
				}
			}
		}

		// Both look components update once per frame after all touches, even with no touch on
		// screen.
		this.look1.CustomUpdate();
		this.look2.CustomUpdate();
	}

	public Vector2 FixDeltaTime(Touch touch)
	{
		float factor = 0f;

		// Scales the touch delta to this frame: with a 0.016 s frame and a 0.032 s touch interval
		// the factor is 0.5, so (10, 4) becomes (5, 2). A zero touch deltaTime gives NaN or
		// infinity, replaced by 1.
		factor = Time.deltaTime / touch.deltaTime;

		if (float.IsNaN(factor) || float.IsInfinity(factor))
			factor = 1f;

		return touch.deltaPosition * factor;
	}

	public bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds)
	{
		return analogBounds.Contains(touchPosition);
	}

	public void fcDeviceAreaActivate(bool _deviceArea)
	{
		this.deviceArea = _deviceArea;
	}

	/// <summary>
	/// Sets the transform that drags rotate while deviceArea is on; the drag broadcast uses it.
	/// </summary>
	public void fcSetMiniGun(Transform miniGun)
	{
		this.miniGunDevice = miniGun;
	}
}
