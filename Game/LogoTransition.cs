using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the logo panel at launch and again whenever the app returns from pause.
/// </summary>
public class LogoTransition : MonoBehaviour
{
	public Camera mCam;

	public UIPanel mPanel;

	public bool firstTime;

	private int stopPannel;

	private float mTime;

	public UISprite zallania;

	public UISprite melvifen;

	public UITweener pixelTween;

	public UITweener bulkyTween;

	private IEnumerator Start()
	{
		this.zallania.alpha = 1f;
		this.melvifen.alpha = 0f;
		this.pixelTween.enabled = false;
		this.bulkyTween.enabled = false;
		// Waits half a second before showing the panel.
		yield return new WaitForSeconds(0.5f);
		this.mCam.enabled = true;
		this.mPanel.enabled = true;
		this.mPanel.alpha = 1f;
		base.StartCoroutine(this.StopPanel());
		yield break;
	}

	private void Update()
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// During the first intro the coroutine already runs, so a pause starts no second one.
		if (this.firstTime)
		{
			return;
		}
		if (pauseStatus)
		{
			this.mCam.enabled = true;
			this.mPanel.enabled = true;
			this.zallania.alpha = 1f;
			this.melvifen.alpha = 0f;
			this.mPanel.alpha = 1f;
			// Nearly stops the game under the logo; the timers below use unscaled time so they
			// still run.
			Time.timeScale = 0.001f;
			// One coroutine waiting behind the running one is enough: it shows the panel again
			// once that one ends, while two waiting would never see the count drop to 1.
			if (this.stopPannel < 2)
			{
				base.StartCoroutine(this.StopPanel());
			}
		}
		else
		{
			this.mTime = 0f;
		}
	}

	private IEnumerator StopPanel()
	{
		// stopPannel counts running coroutines; a newer one waits until older ones end, and the
		// timed waits end early once a second one starts.
		this.stopPannel++;
		while (this.stopPannel > 1)
		{
			yield return null;
		}
		float mTime = 0f;
		mTime = 0.5f;
		while (mTime > 0f && this.stopPannel == 1)
		{
			mTime -= Time.unscaledDeltaTime;
			yield return null;
		}
		if (this.firstTime)
		{
			// Input is blocked until the intro ends.
			GameGlobal.Instance.global.can_play = 0;
			mTime = 1.5f;
			while (mTime > 0f && this.stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			// A player who has not done the tutorial goes to it first.
			if (GameGlobal.Instance.gameProgress.myProgress.tutorialDone == 0)
			{
				SceneManager.LoadScene("Tutorial");
			}
			else
			{
				SceneManager.LoadScene("dynamic_scene");
			}
			mTime = 0.5f;
			while (mTime > 0f && this.stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			this.pixelTween.enabled = true;
			this.bulkyTween.enabled = true;
			mTime = 3f;
			while (mTime > 0f && this.stopPannel == 1)
			{
				mTime -= Time.unscaledDeltaTime;
				yield return null;
			}
			// Fades at half speed, so a full fade takes two seconds; after a resume it takes half
			// a second.
			while (this.mPanel.alpha > 0f)
			{
				this.mPanel.alpha -= Time.unscaledDeltaTime * 0.5f;
				yield return null;
			}
			// The panel stays on if another coroutine is waiting to show it.
			if (this.stopPannel == 1)
			{
				this.mPanel.enabled = false;
				this.mCam.enabled = false;
			}
			this.firstTime = false;
			GameGlobal.Instance.global.can_play = 1;
		}
		else
		{
			while (this.mPanel.alpha > 0f)
			{
				this.mPanel.alpha -= Time.unscaledDeltaTime * 2f;
				yield return null;
			}
			if (this.stopPannel == 1)
			{
				this.mPanel.enabled = false;
				this.mCam.enabled = false;
			}
		}
		// On resume mid-game, the game stays nearly stopped and screen 5 opens instead of play
		// going on.
		if (GameManager.instance != null && ViewPresenterManageScreens.instance && GameManager.instance.gameState == GameManager.GameState.InGame && GameGlobal.Instance.global.video_continue == 0)
		{
			Time.timeScale = 0.0001f;
			ViewPresenterManageScreens instance = ViewPresenterManageScreens.instance;
			if (instance)
			{
				instance.ShowAdittiveSceen(5);
			}
		}
		else
		{
			Time.timeScale = 1f;
		}
		// Cleared so that flag only affects the next resume.
		GameGlobal.Instance.global.video_continue = 0;
		GameGlobal.Instance.global.can_play = 1;
		this.stopPannel--;
		yield break;
	}
}
