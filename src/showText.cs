/*
 * Shows one tutorial text line the first time the player enters this trigger, then clears the
 * shared GUIText after a delay or on exit. The picked flag is saved per level, save point and
 * position.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class showText : MonoBehaviour {

	public Int32 lineToShow;
	public float timeOfDisplay;
	public string text;
	public GUIText guiTextTutorial;
	public Int32 playtformType;
	public Int32 picked;
	public string id;
	public string id2;

	public virtual void Awake ()
	{
		// The position strings make the save key distinct for each trigger in a level.
		id = base.transform.position.x.ToString();
		id2 = base.transform.position.z.ToString();
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual IEnumerator OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player") && picked == 0)
		{
			picked = 1;
			textReader.tr.fcGetTextPart(lineToShow);
			// A zero timeOfDisplay leaves the text showing until OnTriggerExit clears it.
			if (timeOfDisplay > 0)
			{
				yield return new WaitForSeconds(timeOfDisplay);
				guiTextTutorial.text = " ";
			}
		}
	}

	public virtual void OnTriggerExit (Collider other)
	{
		if (other.CompareTag("Player") && !ingameMenu.im.gamePause && timeOfDisplay == 0)
		{
			guiTextTutorial.text = " ";
		}
	}

	public virtual void setControll (Int32 _type)
	{
		playtformType = _type;
	}

	public virtual void fcSaveGame (Int32 _point)
	{
		PlayerPrefs.SetInt(Application.loadedLevelName + _point + id + id2 + "picked", picked);
	}

	public virtual void fcLoadGame (Int32 _point)
	{
		// Defaults to 0, so a trigger with no saved key stays active.
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point + id + id2 + "picked", 0);
		if (picked == 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
