// A plain stand-in for the Unity engine's player loop (messages, frames, coroutines, physics step) and its host side, so that the scripts in src/ run here; not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public object waitFor;
			public double until;
		}

		// Removes every object and resets time, input, screen, GUI and the page.
		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			touching.Clear();
			Time.now = Time.fixedNow = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			Screen.width = 800;
			Screen.height = 600;
			GUI.drawn.Clear();
			Application.page.Clear();
		}

		// One frame of 1/60 s of real time, scaled by Time.timeScale.
		public static void Frame()
		{
			double end = Time.now + Time.timeScale / 60.0;
			Pending();
			while (Time.fixedNow + Time.fixedDeltaTime <= end + 1e-9) {
				Time.fixedNow += Time.fixedDeltaTime;
				Time.now = Time.fixedNow;
				Time.deltaTime = Time.fixedDeltaTime;
				Pending();
				Pass("FixedUpdate");
				PhysicsStep();
			}
			Time.deltaTime = Time.timeScale / 60f;
			Time.now = end;
			Pending();
			Pass("Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner.gameObject.running)
					routines.Remove(r);
				else if (Ready(r))
					Advance(r);
			foreach (Animation a in objects.ToList().SelectMany(g => g.components.OfType<Animation>()))
				a.Step();
			Pass("LateUpdate");
			GUI.drawn.Clear();
			// OnGUI is called once per frame here, whereas Unity calls it several times a frame,
			// once for each GUI event such as layout and repaint; GUI.drawn holds this single
			// pass.
			Pass("OnGUI");
			Input.EndFrame();
		}

		internal static IEnumerable<GameObject> Running() => objects.ToList().Where(g => g.running);

		static IEnumerable<MonoBehaviour> Scripts(IEnumerable<GameObject> from) =>
			from.Where(g => g.running).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		// Awake once when an object first runs, then Start before its first step.
		static void Pending()
		{
			Awaken(objects.ToList());
			foreach (MonoBehaviour b in Scripts(objects.ToList()))
				if (b.gameObject.running && b.enabled && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
		}

		internal static void Wake(GameObject root) => Awaken(root.Tree());

		static void Awaken(IEnumerable<GameObject> from)
		{
			foreach (MonoBehaviour b in Scripts(from))
				if (!b.awoken && b.gameObject.running) {
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour b in Scripts(objects.ToList()))
				if (b.started && b.enabled && b.gameObject.running) {
					GUILayout.row = 0;
					Call(b, message);
				}
		}

		// Calls a message by name on a script, with the one argument or with none when the method
		// takes none; an exception is printed and the frame goes on. Tells whether it had the method.
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null)
				return false;
			try {
				object result = method.Invoke(b, method.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine)
					StartCoroutine(b, routine);
			} catch (Exception e) {
				Report(e, b);
			}
			return true;
		}

		static void Report(Exception e, MonoBehaviour b)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + ")");
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			bool more;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Report(e, r.owner);
				more = false;
			}
			if (!more) {
				routines.Remove(r);
				return false;
			}
			r.waitFor = r.steps.Current;
			if (r.waitFor is WaitForSeconds w)
				r.until = Time.now + w.seconds;
			return true;
		}

		static bool Ready(Routine r) =>
			r.waitFor is WaitForSeconds ? Time.now >= r.until - 1e-6 : !(r.waitFor is AsyncOperation a) || a.isDone;

		// Each fixed step after FixedUpdate: rigidbodies take their forces, fall and move, then
		// overlapping sphere colliders give the trigger and collision messages.
		static void PhysicsStep()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody body in Running().SelectMany(g => g.components.OfType<Rigidbody>())) {
				body.velocity += body.force / body.mass * dt;
				body.force = Vector3.zero;
				if (body.useGravity)
					body.velocity += Physics.gravity * dt;
				body.transform.position += body.velocity * dt;
				float turn = body.angularVelocity.magnitude * dt * 180 / (float)Math.PI;
				if (turn > 0)
					body.transform.rotation = Quaternion.AngleAxis(turn, body.angularVelocity) * body.transform.rotation;
			}
			List<Collider> colliders = Running().SelectMany(g => g.components.OfType<Collider>()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!a.gameObject.running || !b.gameObject.running || (!a.attachedRigidbody && !b.attachedRigidbody))
						continue;
					Vector3 pa = a.transform.position, pb = b.transform.position;
					float reach = a.worldRadius;
					if (Vector3.Distance(pa, pb) >= reach + b.worldRadius)
						continue;
					now.Add((a, b));
					bool before = touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger) {
						string message = before ? "OnTriggerStay" : "OnTriggerEnter";
						Tell(a, message, b);
						Tell(b, message, a);
					} else if (!before) {
						// A solid pair only gets OnCollisionEnter on the first step it overlaps,
						// and the two then pass through each other. Unity also sends
						// OnCollisionStay and OnCollisionExit and pushes the rigidbodies apart.
						var hit = new Collision { contacts = new[] { new ContactPoint { point = pa + (pb - pa).normalized * reach } } };
						Tell(a, "OnCollisionEnter", hit);
						Tell(b, "OnCollisionEnter", hit);
					}
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) {
					Tell(a, "OnTriggerExit", b);
					Tell(b, "OnTriggerExit", a);
				}
			touching = now;
		}

		static void Tell(Collider to, string message, object arg)
		{
			if (to.gameObject.running)
				foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
					Call(b, message, arg);
		}
	}
}
