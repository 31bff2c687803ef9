// Stands in for the Unity engine: only the members the game's scripts call, plus what the start needs to drive them.
// It runs frames, components, the hierarchy, Instantiate, triggers and level loading; it renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public record struct Color(float r, float g, float b, float a = 1) {
		public static Color red => new Color(1, 0, 0);
		public static Color yellow => new Color(1, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color green => new Color(0, 1, 0);
		public static Color black => new Color(0, 0, 0);
		public static Color magenta => new Color(1, 0, 1);
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum KeyCode { Return, A, D, LeftArrow, RightArrow, Mouse0, Mouse1 }

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here, the rotation is ignored and the copy keeps the
		/// original's name, unlike Unity, which copies any Object, applies the rotation and adds
		/// "(Clone)" to the name.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;

		// A new object belongs to the loaded level.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name);
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (var component in components.Where(c => !(c is Transform))) {
				var clone = component.Clone(copy);
				if (clone is Renderer renderer) renderer.material = new Material { color = renderer.material.color };
				copy.components.Add(clone);
			}
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public Renderer renderer => gameObject.renderer;

		internal Component Clone(GameObject owner) {
			var clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		// Keeps the world position, as Unity does.
		public Transform parent {
			get => parentTransform;
			// The transform is added to the new parent's children without being removed from the
			// old parent's list, unlike Unity, which moves it from one list to the other.
			set {
				var world = position;
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public void Translate(Vector3 translation) => position += translation;
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
	}

	// A unit box around its object's position.
	public class Collider : Component {
		public bool isTrigger;
	}

	public class ParticleSystem : Component {
		public Color startColor;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1);

		public void SetColor(string propertyName, Color value) {
			// In this stub every property name other than _Color is ignored, unlike Unity, which
			// stores the value on the material.
			if (propertyName == "_Color") color = value;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public static List<string> played = new List<string>();

		// No sound device: prints the clip's name and keeps it.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			played.Add(clip.name);
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Application {
		public static Action[] levels; // the host's builder of each level, by index
		public static List<GameObject> objects = new List<GameObject>();
		public static int loadedLevel;
		static int levelToLoad = -1;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void LoadLevel(int index) => levelToLoad = index;

		// One frame, driven by the host: Start, Update, triggers, then any level load.
		public static void RunFrame(float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Input.down = new HashSet<KeyCode>(keys);
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (var behaviour in behaviours) Send(behaviour, "Update");
			var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			// Here trigger messages need no Rigidbody on either object, unlike Unity, where one of
			// the two objects must have one.
			foreach (var other in colliders.Where(c => !c.isTrigger)) {
				var position = other.transform.position;
				foreach (var trigger in colliders.Where(c => c.isTrigger)) {
					var d = trigger.transform.position - position;
					if (Math.Abs(d.x) >= 1 || Math.Abs(d.y) >= 1 || Math.Abs(d.z) >= 1) touching.Remove((other, trigger));
					else if (touching.Add((other, trigger))) {
						SendAll(other.gameObject, trigger);
						SendAll(trigger.gameObject, other);
					}
				}
			}
			if (levelToLoad < 0) return;
			objects.Clear();
			touching.Clear();
			loadedLevel = levelToLoad;
			levelToLoad = -1;
			levels[loadedLevel]();
		}

		static void SendAll(GameObject target, Collider other) {
			foreach (var behaviour in target.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter", other);
		}

		static void Send(MonoBehaviour behaviour, string message, params object[] args) {
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}
}
