// Stand-in for Unity's player loop. Scene is the loaded scene's state; Host is the one class of the
// stand-in's own (not a Unity name): it lets the host register layouts, load the first scene, feed
// keys and taps, and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> awakes = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<string> names = new List<string>();
		internal static string current, pending;
		internal static bool building;

		internal static List<GameObject> Active()
		{
			return objects.FindAll(go => go.activeInHierarchy);
		}
	}

	public static class Host
	{
		static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
		static Action _other;
		static float _fixedTime;

		public static readonly List<string> Output = new List<string>();
		public static bool Echo = true;

		// The layout that builds a scene of that name.
		public static void Layout(string scene, Action build)
		{
			layouts[scene] = build;
		}

		// The layout that builds every scene without one of its own.
		public static void Layout(Action build)
		{
			_other = build;
		}

		public static void Load(string scene)
		{
			Scene.pending = scene;
			LoadPending();
		}

		// Finds an object by name or path, inactive ones too.
		public static GameObject Find(string name)
		{
			return GameObject.Find(name, true);
		}

		public static void Key(KeyCode key)
		{
			Input.queued.Add(key);
			Frame();
			Frame();
		}

		// The pointer goes down on the object's screen point (or on the GUI button of that caption) and
		// up a frame later; the object gets OnClick as NGUI's camera would send it.
		public static bool Tap(string name)
		{
			GameObject go = GameObject.Find(name);
			Vector3 point;
			if (go != null) {
				point = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(go.transform.position);
			} else {
				int i = GUI.drawn.FindIndex(b => b.Value == name);
				if (i < 0) {
					Print("Nothing to tap named " + name);
					return false;
				}
				Rect r = GUI.drawn[i].Key;
				point = new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0);
			}
			Input.mousePosition = point;
			Input.pressQueued = true;
			Frame();
			if (go) {
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			Frame();
			return true;
		}

		public static List<string> Captions()
		{
			return GUI.drawn.ConvertAll(b => b.Value);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
				Frame();
			}
		}

		// One frame of 1/60 s: fixed steps with physics, Update, coroutines, LateUpdate, OnGUI, then
		// the end of the frame (WaitForEndOfFrame, destroys, a pending scene load).
		public static void Frame()
		{
			Input.NextFrame();
			float dt = 1f / 60f;
			Time.frameCount++;
			Time.unscaledTime += dt;
			Time.time += dt * Time.timeScale;
			Time.deltaTime = 0.02f;
			RunStarts();
			while (_fixedTime + 0.02f <= Time.time + 1e-5f) {
				_fixedTime += 0.02f;
				Broadcast("FixedUpdate");
				Physics.Step(0.02f);
			}
			Time.deltaTime = dt * Time.timeScale;
			RunStarts();
			Broadcast("Update");
			Resume(false);
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			Resume(true);
			foreach (KeyValuePair<Object, float> d in Scene.destroys.ToArray()) {
				if (d.Value <= Time.time) {
					Scene.destroys.Remove(d);
					Kill(d.Key);
				}
			}
			if (Scene.pending != null) {
				LoadPending();
			}
		}

		internal static void Print(string line)
		{
			Output.Add(line);
			if (Echo) {
				Console.WriteLine(line);
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Scene.starts.ToArray()) {
				if (b.destroyed) {
					Scene.starts.Remove(b);
				} else if (b.enabled && b.gameObject.activeInHierarchy) {
					Scene.starts.Remove(b);
					b.started = true;
					b.Call("Start", null);
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in Scene.Active()) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.started && b.enabled && !b.destroyed && go.activeInHierarchy) {
						b.Call(message, null);
					}
				}
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in Scene.coroutines.ToArray()) {
				if (!c.Alive) {
					Scene.coroutines.Remove(c);
				} else if ((endOfFrame ? c.endOfFrame : c.Due) && !c.Step()) {
					Scene.coroutines.Remove(c);
				}
			}
		}

		static void Kill(Object o)
		{
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null) {
				foreach (Transform child in go.transform) {
					Kill(child.gameObject);
				}
				foreach (Component k in go.components) {
					k.destroyed = true;
				}
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				}
				Scene.objects.Remove(go);
			} else if (c != null && !(c is Transform)) {
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static void LoadPending()
		{
			string name = Scene.pending;
			Scene.pending = null;
			foreach (GameObject go in Scene.objects) {
				go.destroyed = true;
				foreach (Component k in go.components) {
					k.destroyed = true;
				}
			}
			Scene.objects.Clear();
			Scene.coroutines.Clear();
			Scene.starts.Clear();
			Scene.destroys.Clear();
			Physics.Reset();
			if (!Scene.names.Contains(name)) {
				Scene.names.Add(name);
			}
			Scene.current = name;
			Action build;
			if (!layouts.TryGetValue(name, out build)) {
				build = _other;
			}
			Print("Loaded scene " + name);
			Scene.building = true;
			try {
				build();
			} finally {
				Scene.building = false;
			}
			foreach (MonoBehaviour b in Scene.awakes) {
				b.Call("Awake", null);
			}
			Scene.awakes.Clear();
		}
	}
}
