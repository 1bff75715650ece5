// Stand-in for the Unity engine's own loop: the one class only the host (the Player or a test) calls. It registers
// scenes and prefabs, steps frames in Unity's message order, feeds input and taps, and sends pause and resume.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame lasts exactly this long in unscaled, real and game time, while Unity takes
		/// each frame's length from the clock. Runs here therefore repeat frame for frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static int buildingAssets;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, LoadSceneMode>> pendingLoads = new List<KeyValuePair<string, LoadSceneMode>>();
		internal static readonly List<string> joysticks = new List<string>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static int deferAwake;
		static float fixedAccumulator;

		/// <summary>Exceptions thrown by scripts, logged as Unity logs them and kept for tests.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Raised once a frame after Update, with Time.deltaTime.</summary>
		internal static event Action<float> Tick;

		public static void RegisterScene(string name, Action build)
		{
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>Clears every object, scene, timer and input, as a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.live.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			GameObject.live.Clear();
			foreach (ScriptableObject so in ScriptableObject.created) so.destroyed = true;
			ScriptableObject.created.Clear();
			behaviours.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); pendingLoads.Clear(); coroutines.Clear(); prefabs.Clear(); Errors.Clear();
			SceneManager.loaded.Clear();
			SceneManager.active = null;
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); Input.touchList.Clear();
			Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			fixedAccumulator = 0f;
			deferAwake = 0;
		}

		/// <summary>Sets where PlayerPrefs and saves are kept, and reads the prefs found there.</summary>
		public static void SetPersistentDataPath(string path) { Application.persistentDataPath = path; }

		/// <summary>Loads the first scene before the first frame, as the engine does at launch.</summary>
		public static void Start(string firstScene)
		{
			LoadNow(firstScene, LoadSceneMode.Single);
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab) && prefab != null) return prefab;
			buildingAssets++;
			try
			{
				Func<GameObject> build;
				prefab = prefabBuilders.TryGetValue(path, out build) ? build() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			}
			finally { buildingAssets--; }
			prefabs[path] = prefab;
			return prefab;
		}

		// ---- messages ----

		internal static MethodInfo FindMessage(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (messages.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			messages[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				var routine = result as IEnumerator;
				// Any message whose method returns an IEnumerator is started as a coroutine here,
				// Update and Awake included. Unity runs only some messages, such as Start, as
				// coroutines.
				if (routine != null && mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			if (m != null) Call(mb, m, m.GetParameters().Length == 0 ? null : args);
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isAsset) return;
			behaviours.Add(mb);
			if (deferAwake > 0) pendingAwake.Add(mb);
			else if (c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb && mb.enabledValue && !mb.enabledCalled && mb.gameObject.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Send(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.enabledCalled)
			{
				mb.enabledCalled = false;
				Send(mb, "OnDisable");
			}
		}

		static void FlushAwake()
		{
			if (deferAwake > 0) return;
			MonoBehaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in list)
				if (mb && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (go.isAsset || go.activeInHierarchy == was) return;
			bool now = !was;
			foreach (GameObject g in Subtree(go))
				foreach (Component c in g.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || !mb) continue;
					if (now)
					{
						if (deferAwake > 0) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); }
						else Wake(mb);
					}
					else
					{
						Sleep(mb);
						mb.StopAllCoroutines();
					}
				}
		}

		/// <summary>The object and its descendants whose own active flags follow it.</summary>
		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
			if (mb.enabledValue) Wake(mb); else Sleep(mb);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				// As in Unity, every script of the object is disabled before any of them is destroyed.
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Sleep(mb);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				GameObject.live.Remove(go);
				return;
			}
			var comp = obj as Component;
			if (comp is Transform) DestroyNow(comp.gameObject);
			else if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Sleep(mb);
				mb.StopAllCoroutines();
				if (mb.awoken) Send(mb, "OnDestroy");
				behaviours.Remove(mb);
				pendingAwake.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- serializer ----

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType);
		}

		// Unity keeps no array or list of a type it does not serialize: the field stays null.
		static bool SerializedElement(Type e) { return e.IsPrimitive || e.IsEnum || e == typeof(string) || typeof(Object).IsAssignableFrom(e) || e.IsDefined(typeof(SerializableAttribute), false) || IsStubType(e); }

		static bool IsStubType(Type t) { return t.Assembly == typeof(EngineHost).Assembly; }

		static IEnumerable<FieldInfo> CopiedFields(Type type, bool all)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all ? !f.IsStatic : Serialized(f)) yield return f;
		}

		/// <summary>What Unity's serializer gives a new component: [Serializable] objects created, arrays and lists empty, strings empty.</summary>
		internal static void SerializerDefaults(object target, int depth = 0)
		{
			// Nested [Serializable] objects are filled in only to this depth here, while Unity's
			// serializer stops at a depth of 10.
			if (depth > 7) return;
			foreach (FieldInfo f in CopiedFields(target.GetType(), false))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, string.Empty);
				else if (t.IsArray && t.GetArrayRank() == 1 && SerializedElement(t.GetElementType())) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && SerializedElement(t.GetGenericArguments()[0])) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					SerializerDefaults(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			deferAwake++;
			GameObject copy;
			try
			{
				copy = CloneObject(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { deferAwake--; }
			FlushAwake();
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components.Skip(1).ToArray())
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				var b = c as Behaviour;
				if (b != null) ((Behaviour)cc).enabledValue = b.enabledValue;
				copy.AddInternal(cc);
				map[c] = cc;
				ComponentAdded(cc);
			}
			foreach (Transform child in st.children.ToArray())
				CloneObject(child.gameObject, map).transform.SetParent(ct, false);
			if (!source.activeSelf) copy.SetActive(false);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool all = IsStubType(from.GetType());
			foreach (FieldInfo f in CopiedFields(from.GetType(), all))
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, all));
		}

		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, bool all)
		{
			if (v == null || v is string || t.IsPrimitive || t.IsEnum || v is Delegate) return v;
			var o = v as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : v; }
			var array = v as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), copy.GetType().GetElementType(), map, all), i);
				return copy;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v) list.Add(CopyValue(item, vt.GetGenericArguments()[0], map, all));
				return list;
			}
			// A value of a type Unity does not serialize comes back as the same reference, so the
			// copy shares it with the original. Examples are a class without [Serializable] and a
			// Dictionary. Unity instead leaves such a field as the clone's own constructor set it.
			if (vt.IsValueType || !vt.IsDefined(typeof(SerializableAttribute), false)) return v;
			object clone = Activator.CreateInstance(vt, true);
			CopyFields(v, clone, map);
			return clone;
		}

		// ---- the frame ----

		/// <summary>Runs frames for the given seconds of game time at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.unscaledTime += FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float dt = Mathf.Min(FrameTime, Time.maximumDeltaTime) * Time.timeScale;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;

			fixedAccumulator += dt;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Starts();
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);
			}
			Time.deltaTime = dt;

			Starts();
			Each("Update");
			ResumeCoroutines(Coroutine.Wait.Frame);
			if (Tick != null) Tick(dt);
			Starts();
			Each("LateUpdate");

			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, LoadSceneMode> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadNow(load.Key, load.Value);
			}
			Input.down.Clear();
			Input.up.Clear();
			Input.mouseUp = false;
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb && mb.awoken && !mb.started && mb.enabledValue && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Send(mb, "Start");
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb && mb.started && mb.enabledValue && mb.gameObject.activeInHierarchy) Send(mb, message);
		}

		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner && c.Ready(phase)) c.Step();
		}

		static void LoadNow(string name, LoadSceneMode mode)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in GameObject.live.ToArray())
					if (go && go.transform.parent == null && go.sceneName != SceneManager.DontDestroyScene) DestroyNow(go);
				SceneManager.loaded.Clear();
				SceneManager.active = name;
				Time.timeSinceLevelLoad = 0f;
			}
			SceneManager.loaded.Add(name);
			// Unity itself prints no such line; this goes only to standard output.
			Console.WriteLine("[Scene] loaded " + name + (mode == LoadSceneMode.Additive ? " (additive)" : string.Empty));
			deferAwake++;
			SceneManager.building = name;
			try { build(); }
			finally { SceneManager.building = null; deferAwake--; }
			FlushAwake();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb && mb.gameObject.activeInHierarchy) Send(mb, "OnLevelWasLoaded", SceneIndex(name));
		}

		// ---- input, taps, pause, screen ----

		/// <summary>A key (KeyCode name) or button (such as Submit) pressed for one frame, then released for one.</summary>
		public static void Key(string name)
		{
			Input.held.Add(name);
			Input.down.Add(name);
			Step();
			Input.held.Remove(name);
			Input.up.Add(name);
			Step();
		}

		/// <summary>Holds an axis at the value until set again; 0 lets go.</summary>
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		public static void SetMouse(Vector3 position, bool pressed)
		{
			Input.mousePosition = position;
			if (Input.mouseHeld && !pressed) Input.mouseUp = true;
			Input.mouseHeld = pressed;
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.touchList.Clear();
			Input.touchList.AddRange(touches);
		}

		public static void SetJoysticks(params string[] names)
		{
			joysticks.Clear();
			joysticks.AddRange(names);
		}

		/// <summary>A tap on the active object of that name, as UICamera sends it: OnPress(true), OnPress(false), OnClick;
		/// nothing while every UICamera has touch and mouse off.</summary>
		public static bool Click(string name)
		{
			GameObject go = GameObject.live.LastOrDefault(g => g && g.name == name && g.activeInHierarchy);
			UICamera[] cams = Object.FindObjectsOfType<UICamera>();
			if (go == null || cams.Length > 0 && cams.All(c => !c.useTouch && !c.useMouse)) return false;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.SetSize(width, height);
			Input.deviceOrientation = width >= height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
		}

		public static void SetOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
	}
}
