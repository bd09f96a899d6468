/*
 * Fades either a GUITexture or, when none is assigned, the renderer's material alpha over timeFade
 * seconds. FadeIn and FadeOut set the starting alpha, reset the timer and set phase. Update then
 * eases the alpha with SmoothStep on each frame. When the time runs out, the done methods clear
 * phase; fade-out also deactivates the GameObject, which stops further Updates.
 */
using System;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class Fade : MonoBehaviour
{
	public GUITexture myGuiTexture;

	/// <summary>
	/// Null or empty means idle, and Update does nothing.
	/// </summary>
	private string phase;

	private float timer;

	/// <summary>
	/// A value of 0 makes a fade finish on its first frame.
	/// </summary>
	public float timeFade;

	public Fade()
	{
	}

	public virtual void Update()
	{
		if (phase == "FADING IN")
		{
			timer += Time.deltaTime;
			if (!(timer <= timeFade))
			{
				FadeInDone();
			}
			else
			{
				// A GUITexture takes priority when one is assigned; otherwise the renderer must
				// exist.
				if (myGuiTexture)
				{
					float newA = Mathf.SmoothStep(0, 1f, timer / timeFade);
					Color newColor = myGuiTexture.color;
					newColor.a = newA;
					myGuiTexture.color = newColor;
				}
				else
				{
					float newA = Mathf.SmoothStep(0f, 1f, timer / timeFade);
					Color newColor = renderer.material.color;
					newColor.a = newA;
					renderer.material.color = newColor;
				}
			}
		}
		else if (phase == "FADING OUT")
		{
			timer += Time.deltaTime;
			if (!(timer <= timeFade))
			{
				FadeOutDone();
			}
			else
			{
				if (myGuiTexture)
				{
					float newA = Mathf.SmoothStep(1f, 0f, timer / timeFade);
					Color newColor = myGuiTexture.color;
					newColor.a = newA;
					myGuiTexture.color = newColor;
				}
				else
				{
					float newA = Mathf.SmoothStep(1f, 0f, timer / timeFade);
					Color newColor = renderer.material.color;
					newColor.a = newA;
					renderer.material.color = newColor;
				}
			}
		}
	}

	/// <summary>
	/// FadeIn does not reactivate the object, so it must already be active for Update to run.
	/// </summary>
	public virtual void FadeIn()
	{
		timer = 0;
		if (myGuiTexture)
		{
			float newA = 0f;
			Color newColor = myGuiTexture.color;
			newColor.a = newA;
			myGuiTexture.color = newColor;
		}
		else
		{
			float newA = 0f;
			Color newColor = renderer.material.color;
			newColor.a = newA;
			renderer.material.color = newColor;
		}
		phase = "FADING IN";
	}

	public virtual void FadeOut()
	{
		timer = 0;
		if (myGuiTexture)
		{
			float newA = 1f;
			Color newColor = myGuiTexture.color;
			newColor.a = newA;
			myGuiTexture.color = newColor;
		}
		else
		{
			float newA = 1f;
			Color newColor = renderer.material.color;
			newColor.a = newA;
			renderer.material.color = newColor;
		}
		phase = "FADING OUT";
	}

	public virtual void FadeInDone()
	{
		phase = string.Empty;
	}

	public virtual void FadeOutDone()
	{
		phase = string.Empty;
		// Deactivating stops Update, and only the alpha is left at its last eased value, which is
		// near 0.
		gameObject.active = false;
	}

	public virtual void Main()
	{
	}
}
