using UnityEngine;
using System.Collections;

/// <summary>
/// Fades to a colour, loads a scene and fades back. The object is kept across the load so the
/// fade back can run; nothing is drawn, m_Alpha only records how far the fade has gone.
/// </summary>
public class MenuAutoFade : MonoBehaviour {

	public bool m_Fading;
	public float m_Alpha;
	public Color m_Color;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		// A call during a fade is ignored; callers clear m_Fading to force a new one.
		if (m_Fading)
			return;

		m_Fading = true;
		StartCoroutine(Fade(level, fadeOutTime, fadeInTime, color));
	}

	IEnumerator Fade(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		m_Color = color;

		for (float t = 0f; t < fadeOutTime; t += Time.deltaTime) {
			m_Alpha = t / fadeOutTime;
			yield return null;
		}
		m_Alpha = 1f;

		Application.LoadLevel(level);

		for (float t = 0f; t < fadeInTime; t += Time.deltaTime) {
			m_Alpha = 1f - t / fadeInTime;
			yield return null;
		}
		m_Alpha = 0f;

		m_Fading = false;
	}
}
