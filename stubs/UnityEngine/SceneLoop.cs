// Stands in for part of the Unity engine: the player loop (messages by reflection, Start/FixedUpdate/Update/
// LateUpdate/OnGUI order, Invoke and coroutine timers, Destroy at frame end, scene loading, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Timer { public MonoBehaviour mb; public string name; public double due; public IEnumerator it; public int frame; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>(), coroutines = new List<Timer>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building, makingAsset, inFixed;
		internal static double time, realtime, acc;
		internal static int frame, level = -1, pendingLoad = -1;
		internal static string levelName = "";
		/// <summary>
		/// Each frame advances time and realtime by exactly this much, time scaled by timeScale, so
		/// a frame at timeScale 1 holds one FixedUpdate. Unity measures frame time and realtime
		/// from the clock.
		/// </summary>
		const double Step = 0.02;

		internal static void Register(GameObject go)
		{
			if (makingAsset) { go.asset = true; return; }
			go.live = true;
			objects.Add(go);
			Refresh(go);
		}

		internal static void MakeAsset(GameObject go)
		{
			go.asset = true;
			go.live = go.running = false;
			objects.Remove(go);
			foreach (var c in go.transform.children) MakeAsset(c.go);
		}

		// brings running (live and active in hierarchy) up to date, sending Awake/OnEnable/OnDisable
		internal static void Refresh(GameObject go)
		{
			if (building) return;
			var p = go.transform.parent;
			bool want = go.live && !go.destroyed && go.activeSelf && (p == null || p.go.running);
			if (want != go.running)
			{
				go.running = want;
				foreach (var c in go.comps.ToArray())
					if (want) Wake(c);
					else if (c is MonoBehaviour mb && mb.enabled && mb.awoken) Send(mb, "OnDisable");
			}
			foreach (var ch in go.transform.children.ToArray()) Refresh(ch.go);
		}

		internal static void Wake(Component c)
		{
			if (c is ParticleSystem ps && ps.playOnAwake && c.go.running) ps.Play();   // plays once its object is live
			if (!(c is MonoBehaviour mb) || !c.go.running) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && c.go.running && !mb.destroyed) Send(mb, "OnEnable");
		}

		// runs a, holding Awake/OnEnable back until it is done (scene building, Instantiate)
		internal static void Build(Action a)
		{
			bool was = building;
			building = true;
			try { a(); }
			finally { building = was; }
			if (!was) foreach (var go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
		}

		static readonly Dictionary<(Type, string), (MethodInfo, bool)> cache = new Dictionary<(Type, string), (MethodInfo, bool)>();

		static (MethodInfo m, bool arg) Method(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out var r)) return r;
			MethodInfo m = null;
			for (var k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return cache[(t, name)] = (m, m != null && m.GetParameters().Length == 1);
		}

		internal static bool Has(MonoBehaviour mb, string name) => Method(mb.GetType(), name).m != null;

		internal static object Send(MonoBehaviour mb, string name, object arg = null)
		{
			var (m, hasArg) = Method(mb.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, hasArg ? new[] { arg } : null, null); }
			catch (Exception e) { Report(e, mb.GetType().Name + "." + name); return null; }
		}

		internal static object Call(MonoBehaviour mb, string name)
		{
			var m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) { EngineHost.Print($"Coroutine '{name}' couldn't be started!"); return null; }
			return Send(mb, name);
		}

		internal static void Report(Exception e, string where) => EngineHost.Print($"{e.GetType().Name}: {e.Message} at {where} ()");

		internal static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.go.running && mb.enabled;

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.running) foreach (var c in go.comps) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static void Broadcast(string name, object arg = null, bool startedOnly = true)
		{
			foreach (var mb in Behaviours())
				if (Runs(mb) && (mb.started || !startedOnly) && Has(mb, name)) Send(mb, name, arg);
		}

		internal static void Frame()
		{
			frame++;
			realtime += Step;
			time += Step * Time.timeScale;
			Input.BeginFrame();
			foreach (var mb in Behaviours())
				if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
			acc += Step * Time.timeScale;
			while (acc >= Step - 1e-9)
			{
				acc -= Step;
				inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Simulate((float)Step);
				inFixed = false;
			}
			Broadcast("Update");
			foreach (var go in objects.ToArray())
				if (go.running)
				{
					foreach (var a in go.comps.OfType<Animation>()) a.Tick(Time.deltaTime);
					foreach (var s in go.comps.OfType<ParticleSystem>()) s.Tick(Time.deltaTime);
				}
			RunTimers();
			Broadcast("LateUpdate");
			foreach (var mb in Behaviours())
				if (mb.GetComponent<Camera>() != null && mb.started && Runs(mb) && Has(mb, "OnPostRender")) Send(mb, "OnPostRender");
			GUI.Pass();
			foreach (var o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; Load(l); }
		}

		static void RunTimers()
		{
			foreach (var t in invokes.ToArray())
				if (t.due <= time + 1e-6)
				{
					invokes.Remove(t);
					if (!t.mb.destroyed) Send(t.mb, t.name);
				}
			foreach (var t in coroutines.ToArray())
			{
				if (!coroutines.Contains(t)) continue;
				if (t.mb.destroyed || !t.mb.go.running) coroutines.Remove(t);
				else if (t.frame < frame && t.due <= time + 1e-6 && !Advance(t)) coroutines.Remove(t);
			}
		}

		// one step of a coroutine; false when it has ended
		internal static bool Advance(Timer t)
		{
			try { if (!t.it.MoveNext()) return false; }
			catch (Exception e) { Report(e, t.mb.GetType().Name + "." + t.it.GetType().Name); return false; }
			t.frame = frame;
			// Any other yielded value, a nested coroutine or WaitForEndOfFrame included, resumes
			// on a later frame's timer pass. Unity waits for the nested coroutine to finish, or
			// for the end of the same frame.
			t.due = t.it.Current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		internal static void Destroy(Object o)
		{
			if (!Object.IsNull(o) && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject go)
			{
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
				Kill(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb) Unload(mb);
				c.destroyed = true;
				c.go?.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Unload(MonoBehaviour mb)
		{
			if (mb.go.running && mb.enabled && mb.awoken) Send(mb, "OnDisable");
			if (mb.awoken) Send(mb, "OnDestroy");
			invokes.RemoveAll(t => t.mb == (object)mb);
			coroutines.RemoveAll(t => t.mb == (object)mb);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb) Unload(mb);
			go.running = false;
			go.destroyed = true;
			foreach (var c in go.comps) c.destroyed = true;
			objects.Remove(go);
			foreach (var ch in go.transform.children.ToArray()) Kill(ch.go);
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= EngineHost.Scenes.Length) { EngineHost.Print($"Level {index} couldn't be loaded because it has not been added to the build settings."); return; }
			pendingLoad = index;
		}

		internal static void Load(int index)
		{
			foreach (var go in objects.ToArray())
				if (!go.keep && go.transform.parent == null) DestroyNow(go);
			level = index;
			levelName = EngineHost.Scenes[index];
			Build(() =>
			{
				try { EngineHost.SceneBuilder?.Invoke(index, levelName); }
				catch (Exception e) { Report(e, "scene " + levelName); }
			});
			Broadcast("OnLevelWasLoaded", index, false);
		}

		// an active object of the scene, also while the scene is still being built or woken (before its Awake), as Unity's Find sees it
		internal static bool InScene(GameObject go) => go.activeInHierarchy;

		internal static Object[] FindAll(Type type)
		{
			var list = new List<Object>();
			foreach (var go in objects)
			{
				if (!InScene(go)) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.comps) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			var arr = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return (Object[])arr;
		}

		// a script class (assembly Assembly-CSharp, as in Unity) or an engine component
		internal static Type FindType(string name)
		{
			var t = Type.GetType(name + ", Assembly-CSharp") ?? typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
			return t;
		}

		internal static Object Clone(Object original, Vector3? pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return original.Copy();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = null;
			Build(() =>
			{
				root = CloneTree(src, null, map);
				root.name = src.name + "(Clone)";
				foreach (var kv in map.ToArray())
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
				if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot; }
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			bool was = makingAsset;
			makingAsset = false;
			var n = new GameObject(g.name) { activeSelf = g.activeSelf, layer = g.layer, tag = g.tag };
			makingAsset = was;
			map[g] = n;
			map[g.transform] = n.transform;
			Transform s = g.transform, d = n.transform;
			d.lp = s.lp; d.lr = s.lr; d.ls = s.ls;
			if (parent != null) { d.parentT = parent; parent.children.Add(d); }
			foreach (var c in g.comps)
				if (!(c is Transform))
				{
					var nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc.go = n;
					n.comps.Add(nc);
					map[c] = nc;
				}
			foreach (var ch in s.children) CloneTree(ch.go, d, map);
			return n;
		}

		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			bool engine = s.GetType().Assembly == typeof(Object).Assembly;
			for (var t = s.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(d, CopyValue(f.GetValue(s), map));
			if (s is Behaviour b) ((Behaviour)d).enabledValue = b.enabledValue;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(CopyValue(e, map));
					return nl;
			}
			var t = v.GetType();
			// An object whose type lacks [Serializable], or belongs to the core library such as a
			// Dictionary, is handed over by reference, so original and clone share it. A Unity
			// clone keeps the value its new script instance starts with for fields Unity does not
			// serialize.
			if (t.IsValueType || t == typeof(string) || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
			var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}

		internal static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); resources.Clear();
			building = makingAsset = inFixed = false;
			time = realtime = acc = 0;
			frame = 0; level = -1; pendingLoad = -1; levelName = "";
			Time.timeScale = 1;
			Screen.showCursor = true;
			// The fixed seed makes every run draw the same numbers; Unity seeds Random differently
			// at each start.
			Random.rng = new System.Random(1);
			Physics.Clear();
			Input.Clear();
			GUI.Clear();
		}
	}
}
