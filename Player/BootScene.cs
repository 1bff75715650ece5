// The boot scene as the scene file holds it: the persistent Singleton object, InitSystems and the logo.
using UnityEngine;

namespace Player
{
	public static class BootScene
	{
		public static void Build()
		{
			GameObject singleton = Global("Singleton");
			// The sound player PixelSound looks for.
			Child(singleton, "MasterAudio").AddComponent<DarkTonic.MasterAudio.MasterAudio>();
			// While the logo plays (can_play 0), Sector.StartGame refuses to start a match when this object exists.
			Child(singleton, "Services").tag = "Services";
			new GameObject("InitSystems").AddComponent<InitSystems>();
			// The store and the Play Games sign-in keep themselves across loads, so they are made once, here.
			ShopScreens.Store();
			new GameObject("PlayGameServicesInit").AddComponent<PlayGameServicesInit>();

			// The logo lives under the Singleton object, so its coroutine outlives the first load.
			var logo = new GameObject("LogoTransition");
			logo.transform.parent = singleton.transform;
			var camera = Child(logo, "LogoCamera").AddComponent<Camera>();
			camera.enabled = false;
			var panel = Child(logo, "LogoPanel").AddComponent<UIPanel>();
			panel.enabled = false;
			LogoTransition transition = logo.AddComponent<LogoTransition>();
			transition.mCam = camera;
			transition.mPanel = panel;
			transition.firstTime = true;
			transition.zallania = Child(panel.gameObject, "FirstLogo").AddComponent<UISprite>();
			transition.melvifen = Child(panel.gameObject, "SecondLogo").AddComponent<UISprite>();
			TweenAlpha pixel = transition.zallania.gameObject.AddComponent<TweenAlpha>();
			pixel.from = 1f;
			pixel.to = 0f;
			TweenAlpha bulky = transition.melvifen.gameObject.AddComponent<TweenAlpha>();
			bulky.from = 0f;
			transition.pixelTween = pixel;
			transition.bulkyTween = bulky;
		}

		/// <summary>The object holding progress, settings, translation and notifications.</summary>
		public static GameObject Global(string name)
		{
			var global = new GameObject(name);
			global.tag = "Singleton";
			global.AddComponent<GameProgress>().myProgress.currentPJ = 1;
			global.AddComponent<GlobalVariables>();
			global.AddComponent<Translate>();
			global.AddComponent<Notifications>();
			return global;
		}

		static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}
	}
}
