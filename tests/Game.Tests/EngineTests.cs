using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	class Probe : MonoBehaviour
	{
		public int updates, levels, triggers, stays, exits, clicked = -1;
		public bool fail;
		public string log = "";
		public Transform child;
		static int Frame() => Mathf.RoundToInt(Time.time / 0.02f);
		void Update() { updates++; if (fail) throw new System.InvalidOperationException("boom"); }
		void OnLevelWasLoaded() { levels++; }
		void Mark() { log += "i" + Frame(); }
		IEnumerator Wait() { yield return new WaitForSeconds(0.5f); log += "c" + Frame(); }
		void OnTriggerEnter(Collider c) { triggers++; }
		void OnTriggerStay() { stays++; }
		void OnTriggerExit(Collider c) { exits++; }
		void OnGUI()
		{
			if (GUI.Button(new Rect(0, 0, 10, 10), "A")) clicked = 0;
			if (GUI.Button(new Rect(0, 20, 10, 10), "B")) clicked = 1;
		}
	}

	/// <summary>The stand-in's rules the jobs rest on.</summary>
	public class EngineTests
	{
		static Probe NewProbe(string name = "probe") => new GameObject(name).AddComponent<Probe>();

		[Fact]
		public void ExceptionIsPrintedAndTheLoopGoesOn()
		{
			using var w = new Play(false);
			var bad = NewProbe();
			bad.fail = true;
			var good = NewProbe();
			EngineHost.Frames(3);
			Assert.Equal(3, w.Lines.Count(l => l == "InvalidOperationException: boom at Probe.Update ()"));
			Assert.Equal(3, good.updates);
		}

		[Fact]
		public void DestroyedObjectEqualsNullAtFrameEnd()
		{
			using var w = new Play(false);
			var go = new GameObject("x");
			Object.Destroy(go);
			Assert.True(go != null);
			EngineHost.Step();
			Assert.True(go == null);
			Assert.False(go);
			Assert.Null(GameObject.Find("x"));
		}

		[Fact]
		public void LoadLevelAtFrameEndKeepsDontDestroyOnLoad()
		{
			using var w = new Play(false);
			EngineHost.Scenes = new[] { "A", "B" };
			EngineHost.SceneBuilder = (i, n) => new GameObject("in" + n);
			EngineHost.Load(0);
			var kept = NewProbe("kept");
			Object.DontDestroyOnLoad(kept);
			Application.LoadLevel(0);
			Application.LoadLevel("B");
			Assert.NotNull(GameObject.Find("inA"));
			EngineHost.Step();
			Assert.Null(GameObject.Find("inA"));
			Assert.NotNull(GameObject.Find("inB"));
			Assert.True(kept != null);
			Assert.Equal(1, kept.levels);
			Assert.Equal("B", Application.loadedLevelName);
		}

		[Fact]
		public void InvokeAndCoroutineWaitScaledSeconds()
		{
			using var w = new Play(false);
			var p = NewProbe();
			p.Invoke("Mark", 1f);
			p.StartCoroutine("Wait");
			EngineHost.Frames(60);
			Assert.Equal("c25i50", p.log);
		}

		[Fact]
		public void ClickByTextOrPlace()
		{
			using var w = new Play(false);
			var p = NewProbe();
			EngineHost.Step();
			EngineHost.Click("B");
			EngineHost.Step();
			Assert.Equal(1, p.clicked);
			EngineHost.Click("#0");
			EngineHost.Step();
			Assert.Equal(0, p.clicked);
			EngineHost.Click("C");
			EngineHost.Step();
			Assert.Contains("click C: no such control", w.Lines);
			Assert.Equal(new[] { "#0 Button \"A\" (0, 0, 10, 10)", "#1 Button \"B\" (0, 20, 10, 10)" }, EngineHost.Gui.Select(r => r.ToString()));
		}

		[Fact]
		public void RaycastHonoursTheLayerMask()
		{
			using var w = new Play(false);
			var near = new GameObject("near").AddComponent<BoxCollider>();
			near.transform.position = new Vector3(3, 0, 0);
			var far = new GameObject("far") { layer = LayerMask.NameToLayer("Hazzard") }.AddComponent<BoxCollider>();
			far.transform.position = new Vector3(5, 0, 0);
			Assert.True(Physics.Raycast(Vector3.zero, Vector3.right, out RaycastHit hit, 10, 1 << LayerMask.NameToLayer("Hazzard")));
			Assert.Same(far, hit.collider);
			Assert.Equal(4.5f, hit.point.x, 3);
			Assert.Equal(Vector3.right * -1, hit.normal);
			Assert.True(Physics.Raycast(Vector3.zero, Vector3.right, out hit, 10, -1));
			Assert.Same(near, hit.collider);
			Assert.False(Physics.Raycast(new Vector3(3, 0, 0), Vector3.right, out hit, 1, 1));
		}

		[Fact]
		public void MovingRigidbodyEntersStaysAndLeavesATrigger()
		{
			using var w = new Play(false);
			var zone = new GameObject("zone").AddComponent<BoxCollider>();
			zone.isTrigger = true;
			zone.transform.position = new Vector3(2, 0, 0);
			var p = NewProbe("mover");
			p.gameObject.AddComponent<BoxCollider>();
			var rb = p.gameObject.AddComponent<Rigidbody>();
			rb.useGravity = false;
			rb.velocity = new Vector3(5, 0, 0);
			EngineHost.Frames(50);
			Assert.Equal(5, p.transform.position.x, 2);
			Assert.Equal(1, p.triggers);
			Assert.True(p.stays > 5);
			Assert.Equal(1, p.exits);
		}

		[Fact]
		public void InstantiateClonesTheHierarchyAndItsReferences()
		{
			using var w = new Play(false);
			var prefab = EngineHost.NewAsset("thing");
			var child = EngineHost.NewAsset("part", prefab.transform);
			var p = prefab.AddComponent<Probe>();
			p.child = child.transform;
			EngineHost.Step();
			Assert.Equal(0, p.updates);
			var copy = ((GameObject)Object.Instantiate(prefab)).GetComponent<Probe>();
			Assert.Equal("thing(Clone)", copy.name);
			Assert.Same(copy.transform.GetChild(0), copy.child);
			Assert.NotNull(GameObject.Find("thing(Clone)"));
			Assert.Null(GameObject.Find("thing"));
		}
	}
}
