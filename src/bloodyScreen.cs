using UnityEngine;
using System.Collections;

/// <summary>
/// Blood over the whole screen: each hurt flashes it and fades it out, and death leaves it on.
/// playerDamageRecevier starts both coroutines, so they run on its object.
/// </summary>
[System.Serializable]
public class bloodyScreen : MonoBehaviour
{
	public GUITexture bloodyGUI;
	public float fullAlpha = 0.5f;
	public float fadeSpeed = 0.5f;
	public float alpha;
	public bool fading;
	public bool deathScreen;

	[System.NonSerialized]
	public static bloodyScreen bscr;

	public void Awake()
	{
		bscr = this;

		bloodyGUI.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		bloodyGUI.enabled = false;
	}

	public IEnumerator fcSetBloodyScreen()
	{
		// A hurt during a fade starts it again from full; only one fade runs.
		alpha = fullAlpha;
		if (fading || deathScreen) yield break;

		fading = true;
		bloodyGUI.enabled = true;

		// At 0.5 per second a flash from 0.5 lasts a second.
		while (alpha > 0 && !deathScreen)
		{
			Color color = bloodyGUI.color;
			color.a = alpha;
			bloodyGUI.color = color;

			yield return null;
			alpha -= Time.deltaTime * fadeSpeed;
		}

		fading = false;
		if (!deathScreen) bloodyGUI.enabled = false;
	}

	public IEnumerator fcDeathEndBloodyScreen()
	{
		deathScreen = true;

		Color color = bloodyGUI.color;
		color.a = fullAlpha;
		bloodyGUI.color = color;
		bloodyGUI.enabled = true;
		yield break;
	}

	public void disableGUI(bool _value)
	{
		// The death blood stays; otherwise the blood shows with the HUD only while a flash runs.
		if (bloodyGUI != null && !deathScreen)
			bloodyGUI.enabled = _value && fading;
	}
}
