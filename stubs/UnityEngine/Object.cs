// Stand-in for Unity 4's UnityEngine (no engine is rebuilt here): objects, game objects, components,
// messages and coroutines, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. A game object joins the scene list when it is constructed.
	/// Components attach through Attach, which queues Start and either runs Awake or defers it
	/// until the scene is built. Messages reach behaviours through a cached reflection lookup.
	/// Coroutines step to their next yield and then wait in the scene's list for the frame loop to
	/// resume them. Destroyed objects compare equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) {
				Scene.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// Only a GameObject can be cloned here; a component argument fails the cast, whereas
			// Unity clones the component's object and returns the copied component.
			GameObject copy = Clone((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					// This is a shallow copy: fields that point at the source's own components or
					// children still point at the source, whereas Unity redirects them to the
					// copies.
					Component k = (Component)((Object)c).MemberwiseClone();
					k.go = copy;
					copy.Attach(k);
				}
			}
			foreach (Transform child in source.transform) {
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.Active()) {
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c)) {
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Scene.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on
			// first activation.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) {
					AddComponent(r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.started = false;
				Scene.starts.Add(b);
				if (Scene.building) {
					Scene.awakes.Add(b);
				} else {
					// Awake runs even when the object is inactive, unlike Unity, which waits until
					// the object is first activated.
					b.Call("Awake", null);
				}
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component c in t.gameObject.components) {
				if (!c.destroyed && c is T) {
					found.Add((T)c);
				}
			}
			foreach (Transform child in t) {
				Collect(child, found);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// A path such as "Page1/ButtonLevel01" names an object and then its descendants.
		public static GameObject Find(string name)
		{
			return Find(name, false);
		}

		internal static GameObject Find(string name, bool inactiveToo)
		{
			string[] path = name.Split(new char[] { '/' }, 2);
			foreach (GameObject go in Scene.objects) {
				if (go.name == path[0] && (inactiveToo || go.activeInHierarchy)) {
					if (path.Length == 1) {
						return go;
					}
					Transform t = go.transform.Find(path[1]);
					if (t != null && (inactiveToo || t.gameObject.activeInHierarchy)) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Scene.Active()) {
				if (go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// Calls the method of that name, whatever its access, on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (destroyed) {
				throw new InvalidOperationException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			}
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.Call(methodName, value)) {
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();

		// Finds the method by name on the script's own classes; with an argument a one-parameter form
		// that takes it comes first, else the parameterless one.
		static MethodInfo Method(Type type, string name, object value)
		{
			Tuple<Type, string, Type> key = Tuple.Create(type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			MethodInfo none = null, one = null;
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) {
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null) {
						none = m;
					} else if (ps.Length == 1 && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) {
						one = m;
					}
				}
			}
			found = value != null && one != null ? one : (none ?? one);
			methods[key] = found;
			return found;
		}

		// Calls a message on this behaviour; an IEnumerator result becomes a coroutine. An exception
		// is logged and the caller goes on, as in Unity.
		internal bool Call(string name, object value)
		{
			MethodInfo m = Method(GetType(), name, value);
			if (m == null) {
				return false;
			}
			try {
				object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
				IEnumerator routine = result as IEnumerator;
				if (routine != null) {
					StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (c.Step()) {
				Scene.coroutines.Add(c);
			}
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Method(GetType(), methodName, value);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		float resumeAt;
		int resumeFrame;
		internal bool endOfFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Due
		{
			get { return !endOfFrame && Time.frameCount >= resumeFrame && Time.time >= resumeAt; }
		}

		internal bool Alive
		{
			get { return !owner.destroyed && owner.gameObject.activeInHierarchy; }
		}

		// Runs to the next yield; false once the routine has ended or thrown.
		internal bool Step()
		{
			try {
				if (!routine.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				return false;
			}
			// Only WaitForSeconds and WaitForEndOfFrame are told apart; a yielded Coroutine or any
			// other value resumes on the next frame, whereas Unity waits for a yielded Coroutine
			// to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			endOfFrame = routine.Current is WaitForEndOfFrame;
			resumeFrame = Time.frameCount + 1;
			resumeAt = wait != null ? Time.time + wait.seconds : 0f;
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
