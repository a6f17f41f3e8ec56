// Stand-in for the Unity engine: the frame loop (Start, Update, coroutines, Invoke, tweens, LateUpdate,
// destruction), scenes and their loading, and the Engine class through which the start plays Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Stand-in only: what the start uses to play Unity's part.
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		public static void AddScene(int buildIndex, string name, Action build) { EngineLoop.scenes[buildIndex] = new EngineLoop.SceneInfo { name = name, build = build }; }
		public static void LoadScene(int buildIndex) { EngineLoop.LoadScene(buildIndex); }
		public static void Step() { EngineLoop.Step(); }

		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds - FrameTime / 2;
			while (Time.realtimeSinceStartup < end) EngineLoop.Step();
		}

		public static void MakePrefab(GameObject go) { go.isAsset = true; }
		public static void AddResource(string path, Object asset) { Resources.assets.Add(new KeyValuePair<string, Object>(path, asset)); }
		public static void Press(string button, Vector3 screenPosition) { Input.Queue(button, true, screenPosition); }
		public static void Release(string button, Vector3 screenPosition) { Input.Queue(button, false, screenPosition); }
		public static void Key(string key) { Input.QueueKey(key.ToLowerInvariant()); }
	}

	static class EngineLoop
	{
		internal class SceneInfo { public string name; public Action build; }
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static int frame, activeScene = -1, pendingScene = -1;

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => !go.destroyed && !go.IsAsset); }

		internal static void Wake(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) WakeComponent(c);
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awake)
			{
				mb.awake = true;
				behaviours.Add(mb);
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void Sleep(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
			{
				if (mb.awake && mb.enabled) Call(mb, "OnDisable");
				coroutines.Where(co => co.owner == mb).ToList().ForEach(co => co.stopped = true);
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void Reparented(GameObject go, bool wasActive)
		{
			if (!go.inScene || building || go.IsAsset || wasActive == go.activeInHierarchy) return;
			if (wasActive) Sleep(go);
			else Wake(go);
		}

		internal static void AddToScene(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			foreach (Transform child in go.transform) AddToScene(child.gameObject);
		}

		internal static void Call(MonoBehaviour mb, string method)
		{
			var key = (mb.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count > 0) continue;
					co.done = true;
					return;
				}
				object current = top.Current;
				co.frame = frame;
				co.waiting = null;
				if (current is IEnumerator nested && !(current is CustomYieldInstruction))
				{
					co.stack.Push(nested);
					continue;
				}
				// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
				// waits one frame here, while Unity resumes those at the frame's end or after the
				// physics step.
				if (current is WaitForSeconds ws)
				{
					float until = Time.time + ws.seconds;
					co.waiting = () => Time.time < until;
				}
				else if (current is CustomYieldInstruction cy) co.waiting = () => cy.keepWaiting;
				else if (current is Coroutine other) co.waiting = () => !other.done && !other.stopped;
				else if (current is AsyncOperation op) co.waiting = () => !op.isDone;
				return;
			}
		}

		internal static void ScheduleDestroy(Object obj, float due) { destroys.Add(new KeyValuePair<Object, float>(obj, due)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.inScene && !go.IsAsset && go.activeInHierarchy) Sleep(go);
				MarkDestroyed(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awake)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awake) Call(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		/// <summary>
		/// The load finishes before this returns: old roots are destroyed, and the new scene is
		/// built, awoken and enabled. Unity's SceneManager.LoadScene finishes only in the next
		/// frame.
		/// </summary>
		internal static void LoadScene(int buildIndex)
		{
			foreach (GameObject go in SceneObjects().Where(go => go.transform.parent == null && !go.keptOnLoad).ToList()) DestroyNow(go);
			int first = objects.Count;
			building = true;
			try { scenes[buildIndex].build(); }
			finally { building = false; }
			activeScene = buildIndex;
			foreach (GameObject go in objects.Skip(first).ToList())
				if (!go.IsAsset && go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) WakeComponent(c);
			SceneManagement.SceneManager.RaiseLoaded(buildIndex);
		}

		internal static void Step()
		{
			frame++;
			Time.Advance();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (!co.stopped && !co.done && co.owner && co.frame < frame && (co.waiting == null || !co.waiting())) Advance(co);
			foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (inv.owner) Call(inv.owner, inv.method);
			}
			// Tweens step here, after Invokes and before LateUpdate, while DOTween steps them from
			// its own component's Update.
			DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			foreach (var pair in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(pair);
				DestroyNow(pair.Key);
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(mb => mb.destroyed);
			coroutines.RemoveAll(co => co.stopped || co.done || !co.owner);
			invokes.RemoveAll(inv => !inv.owner);
		}
	}

	/// <summary>
	/// Only isDone exists; Unity's AsyncOperation also has progress, allowSceneActivation and a
	/// completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
