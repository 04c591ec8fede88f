// A plain stand-in for the Unity engine's objects and components (GameObject, Component, MonoBehaviour, Transform), so that the scripts in src/ run here; not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		public virtual string name { get => ownName; set => ownName = value; }

		/// <summary>
		/// Only checks for a null reference. In Unity this conversion is also false for an object
		/// that has been destroyed.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

		// Clones the whole tree of a GameObject (or of a component's GameObject, returning the copy's
		// matching component); fields that point inside the tree point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source.transform, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(Transform from, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(from.gameObject.name) { tag = from.gameObject.tag };
			copy.self = from.gameObject.self;
			map[from.gameObject] = copy;
			map[from] = copy.transform;
			copy.transform.SetLocal(parent, from.localPosition, from.localRotation, from.localScale);
			foreach (Component c in from.gameObject.components)
				if (!(c is Transform))
					map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in from.children)
				CopyTree(child, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Copies every instance field not marked NonSerialized, private fields and property
			// backing fields included. Unity copies only public fields and those marked
			// SerializeField, so a clone here keeps private values that a Unity clone would not.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						f.SetValue(to, Remap(f.GetValue(from), map));
			to.Copied();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy))
				return copy;
			if (value is System.Array array) {
				var result = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(Remap(array.GetValue(i), map), i);
				return result;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(new Transform());
			Engine.objects.Add(this);
		}

		// An object runs (gets messages) while its own active flag is set, as in Unity 3.x: an
		// inactive parent leaves its children running.
		internal bool running => self;

		public bool active
		{
			get => self;
			set { self = value; Engine.Wake(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree())
				g.self = state;
			Engine.Wake(this);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		public GameObject gameObject => this;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string className) => components.FirstOrDefault(c => c.GetType().Name == className);

		// Itself first, then its running children.
		public Component GetComponentInChildren(Type type)
		{
			if (running && GetComponent(type) is Component c)
				return c;
			foreach (Transform child in transform.children)
				if (child.gameObject.running && child.gameObject.GetComponentInChildren(type) is Component found)
					return found;
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (running)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					received |= Engine.Call(b, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole name only. Unity's Find also walks a path written with slashes
		/// through the hierarchy, but this stub treats such a path as a plain name.
		/// </summary>
		public static GameObject Find(string name) => Engine.Running().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// Accepts any tag, whereas Unity throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Running().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Running().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public Animation animation => gameObject.animation;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string className) => gameObject.GetComponent(className);
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);

		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		Vector3 ownPosition, ownScale = new Vector3(1, 1, 1);
		Quaternion ownRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal void SetLocal(Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
		{
			parentTransform = parent;
			parent?.children.Add(this);
			ownPosition = position;
			ownRotation = rotation;
			ownScale = scale;
		}

		// Setting it keeps the world pose.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				if (value == parentTransform) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				ownScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
			}
		}

		internal Vector3 lossyScale => parentTransform == null ? ownScale : Vector3.Scale(parentTransform.lossyScale, ownScale);

		public Vector3 position
		{
			get => parentTransform == null ? ownPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, ownPosition);
			set => ownPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? ownRotation : parentTransform.rotation * ownRotation;
			set => ownRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 localPosition { get => ownPosition; set => ownPosition = value; }
		internal Quaternion localRotation => ownRotation;
		public Vector3 localScale { get => ownScale; set => ownScale = value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 up => rotation * Vector3.up;

		// Degrees about its own axes.
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			if (target != position)
				rotation = Quaternion.LookRotation(target - position, worldUp);
		}
		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

		public Vector3 InverseTransformPoint(Vector3 point) => Vector3.Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
	}
}
