/*
 * Fades a CanvasGroup in or out as a small state machine in Update, using unscaled time so fades
 * still run when Time.timeScale is 0. FadeIn and FadeOut set interactivity and raycast blocking at
 * once and start a fade, or jump straight to Open or Close when fast is true. Update steps alpha
 * each frame and switches to Open at 1 or Close at 0, and those states keep forcing full or zero
 * alpha.
 */
using UnityEngine;

//плавное появление и исчезание панели на GUI
public class FadeUIGroup : MonoBehaviour {
	public enum FadeInOut { //состояния
		FadeIn,
		FadeOut,
		Open,
		Close,
		None
	}

	CanvasGroup m_CanvasGroup;
	public CanvasGroup canvasGroup {
		// Fetched on first use, so Awake can read the alpha before any other setup.
		get {
			if(m_CanvasGroup == null)
				m_CanvasGroup = GetComponent<CanvasGroup> ();
			return m_CanvasGroup;
		}
	}

	[Range(0.05f, 5.0f)]
	public float transitionTime = 0.1f;
	FadeInOut status = FadeInOut.None;
	public FadeInOut Status {
		get {
			return status;
		}
	}

	public float alpha;

	public FadeInOut StartStatus;


	void Awake () {
		alpha = canvasGroup.alpha;

		status = StartStatus;

		switch (status) {
		case FadeInOut.Open:
			FadeIn ();
			break;
		case FadeInOut.Close:
			FadeOut ();
			break;
		default:
			break;
		}
	}

	void Update () {
		alpha = canvasGroup.alpha;


		switch (status) {
		case FadeInOut.FadeIn:
			// A full fade takes transitionTime seconds: at 0.1 alpha rises 10 per second, so at 60
			// fps each frame adds about 0.167 and the fade ends after 6 frames.
			alpha += (1.0f / transitionTime) * Time.unscaledDeltaTime;
			canvasGroup.alpha = Mathf.Clamp01 (alpha);

			if (canvasGroup.alpha == 1)
			{
				canvasGroup.interactable = true;
				status = FadeInOut.Open;
			}
			break;
		case FadeInOut.FadeOut:

			alpha -= (1.0f / transitionTime) * Time.unscaledDeltaTime;
			canvasGroup.alpha = Mathf.Clamp01 (alpha);

			if (canvasGroup.alpha == 0) {
				canvasGroup.interactable = false;
				status = FadeInOut.Close;
			}
			break;
		case FadeInOut.Open:

			alpha = 1;
			canvasGroup.alpha = Mathf.Clamp01 (alpha);

			canvasGroup.interactable = true;
			canvasGroup.blocksRaycasts = true;
			break;
		case FadeInOut.Close:
			alpha = 0;
			canvasGroup.alpha = Mathf.Clamp01 (alpha);

			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			break;
		default:
			break;

		}	
	}

	public void FadeIn (bool fast = false) {
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		status = fast ? FadeInOut.Open : FadeInOut.FadeIn;
	}

	public void FadeOut (bool fast = false) {
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		status = fast ? FadeInOut.Close : FadeInOut.FadeOut;
	}


}
