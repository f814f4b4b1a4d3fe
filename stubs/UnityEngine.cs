// Stand-in for Unity's engine core (UnityEngine): objects, components, scripts and the frame loop
// that Unity runs. Plain code, written from what src/ and example/ call; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool dead => destroyed;

		// Like Unity's: a destroyed object compares equal to null and is false in a condition.
		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only a GameObject can be copied here, and only with its own components; its children are
		/// not copied. Unity clones the whole hierarchy and also accepts a component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var src = original as GameObject;
			var go = new GameObject(src.name + "(Clone)");
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.SetActive(src.activeSelf);
			foreach (var c in src.components.Where(c => !(c is Transform))) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				go.components.Add(copy);
				if (copy is MonoBehaviour mb) { mb.started = false; Engine.Awake(mb); }
			}
			return go as T;
		}

		/// <summary>
		/// Destruction takes effect at once, whereas Unity destroys at the end of the current
		/// frame. A script here therefore sees the object gone on its very next line.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			o.destroyed = true;
			Engine.objects.Remove(o as GameObject);
			foreach (var child in Engine.objects.Where(g => ReferenceEquals(g.transform.parent, ((GameObject)o).transform)).ToArray()) Destroy(child);
		}

		public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).persistent = true;

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
			Engine.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) {
		}

		// An object outside the scene, as a prefab or a loaded asset is.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) is null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.Awake(mb);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public void SetActive(bool value) => active = value;
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// Calls the named method, private too, on every script of this object; the value goes along
		// only where the method takes one.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) {
				var m = mb.GetType().GetMethods(Engine.Flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				if (m == null) continue;
				received = true;
				var ps = m.GetParameters();
				Engine.Call(mb, m, ps.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, ps[0].ParameterType) : value });
			}
			// This prints a plain line, whereas Unity, by default, logs an error when no script
			// takes the message.
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => destroyed || gameObject.destroyed;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }

		public Vector3 position {
			get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;

		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent = p;
			position = pos;
			rotation = rot;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public sealed class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal Func<bool> waiting = () => false;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>
	/// Unity's player loop: scene loads, Awake, Start, Update, moving bodies, Invoke and coroutines,
	/// one frame of 1/60 s at a time. The host program (example/) runs it.
	/// </summary>
	public static class Engine {
		public const float FrameTime = 1f / 60;
		internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static List<MonoBehaviour> awaking;
		static int frame;
		internal static string pendingScene;
		public static string scene { get; private set; }

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		/// <summary>Ends every object, timer and coroutine and puts the clocks and stand-ins back to their start.</summary>
		public static void Reset() {
			foreach (var g in objects.ToArray()) Object.Destroy(g);
			invokes.Clear();
			coroutines.Clear();
			pendingScene = scene = null;
			Time.Reset();
			RenderSettings.skybox = null;
			Social.Clear();
			Advertisements.Advertisement.Reset();
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		public static void Frame() {
			if (pendingScene != null) Load();
			frame++;
			Time.Advance(FrameTime);
			foreach (var b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (var b in Behaviours()) Call(b, "Update");
			// Bodies move once per frame after Update, by velocity times the scaled frame time.
			// Unity moves them in fixed physics steps before Update.
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>(false).Where(rb => !rb.isKinematic))
				rb.transform.position += rb.velocity * Time.deltaTime;
			foreach (var i in invokes.ToArray()) {
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.next) continue;
				Call(i.owner, i.method);
				if (i.rate > 0) i.next += i.rate; else invokes.Remove(i);
			}
			foreach (var c in coroutines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (!c.done && !c.waiting()) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			Object.FindObjectsOfType<MonoBehaviour>(false).Where(b => b.enabled && b);

		// Loads the scene that SceneManager.LoadScene named: what was not kept is destroyed, then the
		// registered builder makes the new scene, and Awake runs once its fields are set.
		static void Load() {
			string name = pendingScene;
			pendingScene = null;
			foreach (var g in objects.ToArray()) if (g && g.transform.parent is null && !g.persistent) Object.Destroy(g);
			Time.timeSinceLevelLoad = 0;
			if (!SceneManagement.SceneManager.scenes.TryGetValue(name, out var build)) {
				Debug.Log("Scene '" + name + "' couldn't be loaded");
				return;
			}
			scene = name;
			awaking = new List<MonoBehaviour>();
			build();
			var built = awaking;
			awaking = null;
			// Awake runs here for scripts on inactive objects too, such as the hidden Chicken.
			// Unity calls Awake only once an object is active.
			foreach (var b in built) if (b) Call(b, "Awake");
		}

		internal static void Awake(MonoBehaviour b) {
			if (awaking != null) awaking.Add(b); else Call(b, "Awake");
		}

		internal static object Call(MonoBehaviour target, string method) {
			var m = target.GetType().GetMethod(method, Flags, Type.EmptyTypes);
			return m == null ? null : Call(target, m, null);
		}

		// A script's exception is logged and the loop goes on, as in Unity.
		internal static object Call(MonoBehaviour target, MethodInfo m, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs a coroutine to its next yield: null or a number waits a frame, WaitForSeconds scaled
		// time, a Coroutine until it ends.
		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				Debug.Log(e);
				c.done = true;
				return;
			}
			int f = frame;
			object y = c.routine.Current;
			if (y is WaitForSeconds w) {
				float until = Time.time + w.seconds;
				c.waiting = () => frame == f || Time.time < until;
			} else if (y is Coroutine other) {
				c.waiting = () => !other.done;
			} else {
				c.waiting = () => frame == f;
			}
		}
	}
}
