// A plain stand-in for the Unity engine's physics, sound, animation, particle and rendering components, so that the scripts in src/ run here; not the engine itself. Nothing is drawn or heard: what a screen or speaker would show is kept in fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		// Radians per second.
		public Vector3 angularVelocity;
		// Applied and cleared by the next physics step.
		internal Vector3 force;

		public void AddForce(Vector3 force) => this.force += force;
		public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
		public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.rotation * torque / mass * Time.fixedDeltaTime;
	}

	// A sphere; its radius is scaled by the object's x scale.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;

		internal float worldRadius => radius * transform.lossyScale.x;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1;
		internal bool playing;
		// The clips here are one second long, so this is the same value as speed.
		public float normalizedSpeed { get => speed; set => speed = value; }
	}

	public class Animation : Component
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		// Starts the clip from 0 and stops the others.
		public void Play(string name)
		{
			foreach (AnimationState other in states.Values)
				other.playing = false;
			this[name].normalizedTime = 0;
			this[name].playing = true;
		}

		// Starts the clip and leaves the others playing.
		public void Blend(string name) => this[name].playing = true;

		// A playing clip moves on while its object runs; an object that stops running stops its clips.
		internal void Step()
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing))
				if (gameObject.running)
					state.normalizedTime += Time.deltaTime * state.speed;
				else {
					state.playing = false;
					state.normalizedTime = 0;
				}
		}
	}

	public class ParticleEmitter : Component
	{
		public int emitted;
		public float simulated;

		public void Emit() => emitted++;
		public void Simulate(float seconds) => simulated += seconds;
	}

	public class Material : Object
	{
		internal Dictionary<string, Vector4> properties = new Dictionary<string, Vector4>();
		public Vector2 mainTextureOffset;

		public Color GetColor(string name) => GetVector(name);
		public void SetColor(string name, Color color) => SetVector(name, color);
		public Vector4 GetVector(string name) => properties.TryGetValue(name, out Vector4 v) ? v : new Vector4();
		public void SetVector(string name, Vector4 vector) => properties[name] = vector;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;

		// Each renderer has a material of its own.
		public Material material { get => own ??= new Material(); set => own = value; }

		internal override void Copied()
		{
			if (own != null)
				own = new Material { properties = new Dictionary<string, Vector4>(own.properties), mainTextureOffset = own.mainTextureOffset };
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		// The first running camera on an object tagged "MainCamera".
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class GUIStyle
	{
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
	}
}
