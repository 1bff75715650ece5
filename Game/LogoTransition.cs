/*
 * Shows a logo panel at launch and on every pause, then fades it out. Start shows the panel after
 * 0.5 s and runs StopPanel; pausing shows it again, nearly stops time and starts another
 * StopPanel. stopPannel counts StopPanel runs: each run waits until it is the only one, and its
 * timed waits end early once another is queued. The first launch loads a scene; the run's end
 * restores the time scale, or keeps time nearly stopped and shows screen 5 when resuming in game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoTransition : MonoBehaviour
{
	public Camera mCam;

	public UIPanel mPanel;

	/// <summary>
	/// While firstTime is true, pauses are ignored; it is cleared at the end of the first-launch
	/// sequence.
	/// </summary>
	public bool firstTime;

	private int stopPannel;

	private float mTime;

	public UISprite zallania;

	public UISprite melvifen;

	public UITweener pixelTween;

	public UITweener bulkyTween;

	private IEnumerator Start()
	{
		zallania.alpha = 1f;
		melvifen.alpha = 0f;
		pixelTween.enabled = false;
		bulkyTween.enabled = false;
		yield return new WaitForSeconds(0.5f);
		mCam.enabled = true;
		mPanel.enabled = true;
		mPanel.alpha = 1f;
		StartCoroutine(StopPanel());
	}

	private void Update()
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (firstTime)
		{
			return;
		}
		if (pauseStatus)
		{
			mCam.enabled = true;
			mPanel.enabled = true;
			zallania.alpha = 1f;
			melvifen.alpha = 0f;
			mPanel.alpha = 1f;
			// A near-zero time scale freezes play behind the panel. The panel timers use unscaled
			// time, so they still count down.
			Time.timeScale = 0.001f;
			// One coroutine waiting behind the running one is enough: it shows the panel again
			// once that one ends, while two waiting would never see the count drop to 1.
			if (stopPannel < 2)
			{
				StartCoroutine(StopPanel());
			}
		}
		else
		{
			mTime = 0f;
		}
	}

	private IEnumerator StopPanel()
	{
		stopPannel++;
		// A later run waits here until the earlier run has finished.
		while (stopPannel > 1)
		{
			yield return null;
		}
		float mTime = 0.5f;
		while (mTime > 0f && stopPannel == 1)
		{
			mTime -= Time.unscaledDeltaTime;
			yield return null;
		}
		if (firstTime)
		{
			// can_play stays 0 for the whole first-launch sequence and is set back to 1 at its
			// end.
			GameGlobal.Instance.global.can_play = 0;
			mTime = 1.5f;
			while (mTime > 0f && stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			// A tutorialDone of 0 sends the player to the Tutorial scene, and any other value to
			// the main scene.
			if (GameGlobal.Instance.gameProgress.myProgress.tutorialDone == 0)
			{
				SceneManager.LoadScene("Tutorial");
			}
			else
			{
				SceneManager.LoadScene("dynamic_scene");
			}
			mTime = 0.5f;
			while (mTime > 0f && stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			pixelTween.enabled = true;
			bulkyTween.enabled = true;
			mTime = 3f;
			while (mTime > 0f && stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			while (mPanel.alpha > 0f)
			{
				// Fading at 0.5 per second takes 2 s from full alpha; the resume path fades at 2
				// per second, which takes 0.5 s.
				mPanel.alpha -= Time.unscaledDeltaTime * 0.5f;
				yield return null;
			}
			// The camera and panel are hidden only when no other run is queued, since a queued run
			// will show them.
			if (stopPannel == 1)
			{
				mPanel.enabled = false;
				mCam.enabled = false;
			}
			firstTime = false;
			GameGlobal.Instance.global.can_play = 1;
		}
		else
		{
			while (mPanel.alpha > 0f)
			{
				mPanel.alpha -= Time.unscaledDeltaTime * 2f;
				yield return null;
			}
			if (stopPannel == 1)
			{
				mPanel.enabled = false;
				mCam.enabled = false;
			}
		}
		// Resuming in game without video_continue keeps time nearly stopped and shows additive
		// screen 5; otherwise normal time returns. video_continue is reset to 0 after every run.
		if (GameManager.instance != null && ViewPresenterManageScreens.instance && GameManager.instance.gameState == GameManager.GameState.InGame && GameGlobal.Instance.global.video_continue == 0)
		{
			Time.timeScale = 0.0001f;
			ViewPresenterManageScreens screens = ViewPresenterManageScreens.instance;
			if (screens)
			{
				screens.ShowAdittiveSceen(5);
			}
		}
		else
		{
			Time.timeScale = 1f;
		}
		GameGlobal.Instance.global.video_continue = 0;
		GameGlobal.Instance.global.can_play = 1;
		// Lowering the count frees the next queued run.
		stopPannel--;
	}
}
