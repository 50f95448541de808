// Stands in for part of the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform
// (the object model, null semantics of destroyed objects, component lookup, Invoke and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string nameValue = "";
		[NonSerialized] internal bool destroyed;
		public virtual string name { get => nameValue; set => nameValue = value; }
		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => $"{name} ({GetType().FullName})";
		internal virtual Object Copy() => (Object)MemberwiseClone();
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type);
		public static Object[] FindSceneObjectsOfType(Type type) => Engine.FindAll(type);
		public static Object Instantiate(Object original) => Engine.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelf = true, live, asset, keep, running;
		string tagValue = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.go = this;
			comps.Add(t);
			Engine.Register(this);
		}
		public Transform transform => (Transform)comps[0];
		public int layer { get; set; }
		public string tag { get => tagValue; set => tagValue = value; }
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.go.activeInHierarchy);
		public bool active { get => activeInHierarchy; set { activeSelf = value; Engine.Refresh(this); } }
		public void SetActiveRecursively(bool state)
		{
			foreach (var t in transform.GetComponentsInChildren<Transform>(true)) t.go.activeSelf = state;
			Engine.Refresh(this);
		}
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(Engine.FindType(className));
		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (running) Engine.Wake(c);
			return c;
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T GetComponentInChildren<T>() where T : Component
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component => transform.GetComponentsInChildren<T>(false);
		/// <summary>
		/// Compares the whole string with each name, so a path containing a slash matches only an
		/// object named exactly that, while Unity walks such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(g => Engine.InScene(g) && g.name == name);
		/// <summary>
		/// A tag that no object carries gives null here, whether or not it is defined, unlike
		/// Unity, which throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => Engine.InScene(g) && g.tag == tag);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Light light => GetComponent<Light>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && go != null && go.running && mb.awoken) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		public bool useGUILayout { get; set; } = true;
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { mb = this, name = methodName, due = Engine.time + time });
		public void CancelInvoke() => Engine.invokes.RemoveAll(t => t.mb == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.mb == (object)this && t.name == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(t => t.mb == (object)this && t.name == methodName);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Engine.Timer { mb = this, it = routine };
			if (routine != null && Engine.Advance(co)) Engine.coroutines.Add(co);
			// The returned Coroutine is a new empty object with no link to the routine, unlike
			// Unity's handle, which StopCoroutine can take to stop that routine.
			return new Coroutine();
		}
		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(t => t.mb == (object)this);
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (value != null && value.go.asset) Engine.MakeAsset(go);
				Engine.Refresh(go);
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => children.Count;
		/// <summary>
		/// A bad index throws the list's ArgumentOutOfRangeException, where Unity throws a
		/// UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int i) => children[i];
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentT == null ? lp : parentT.TransformPoint(lp);
			set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? lr : parentT.rotation * lr;
			set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(l.x, ls.x), Div(l.y, ls.y), Div(l.z, ls.z));
		}
		public void Rotate(Vector3 e) => lr = lr * Quaternion.Euler(e);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		internal T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool all) where T : Component
		{
			if (!all && !go.activeInHierarchy) return;
			foreach (var c in go.comps) if (c is T t) list.Add(t);
			foreach (var ch in children) ch.Collect(list, all);
		}
	}
}
