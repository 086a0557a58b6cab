/*
 * Shows the use icon while the player stands in the trigger. A touch that begins on the icon, or
 * the Use button, tells doorObject to fcOpenDoor and marks the door opened. Enemies entering while
 * it is closed get fcStopAIDoor.
 */
using UnityEngine;


[System.Serializable]
public class OpenBoxTrigger : MonoBehaviour
{
	
	public int platformType;
	public GUITexture useIcon;
	public bool iconActiveted = false;
	public bool doorOpened = false;
	public Transform doorObject;

	void Start ()
	{
	}
	
	void Update ()
	{
		if (iconActiveted) {

			int touches = Input.touchCount;
		  for (int i=0; i < touches; i++)
		   {
		   var curTouch = Input.GetTouch(i);
		   if( useIcon.HitTest(curTouch.position) && curTouch.phase == TouchPhase.Began)
		   {
					doorObject.SendMessage("fcOpenDoor");
					fcDoorOpened();
					// The return keeps Use from firing in the same frame, which would call
					// fcDoorOpened twice and flip doorOpened back.
					return;
				}
			}

			if (Input.GetButtonDown("Use")) {
				doorObject.SendMessage("fcOpenDoor");
				fcDoorOpened();
			}
		}
		
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player") && !doorOpened) {
			transform.root.BroadcastMessage("disableGUIShowIcon", true);
			iconActiveted = true;
			
		}
		
		if (other.CompareTag("Enemy") && !doorOpened) {
			other.SendMessageUpwards("fcStopAIDoor");
		}
		
	}
	void OnTriggerExit(Collider other) {
		if (other.CompareTag("Player")){
			transform.root.BroadcastMessage("disableGUIShowIcon", false);
			iconActiveted = false;
		}
	}
	void setControll(int _platform)
	{
		platformType = _platform;

	}

	void fcSetUseIcon (GUITexture _icon)	
	{
		useIcon = _icon;
	}

	/// <summary>
	/// The first call marks the door opened, clears the icon and stops Update's checks. A second
	/// call only resets doorOpened.
	/// </summary>
	void fcDoorOpened ()
	{
		if (doorOpened == false) {
			doorOpened = true;
			iconActiveted = false;
			useIcon = null;
			transform.root.BroadcastMessage("disableGUIShowIcon", false);
		}else
		doorOpened = false;


	}

	void Main(){}
}
