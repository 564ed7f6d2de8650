// A plain stand-in for Unity's engine, not Unity itself: objects, components and values, with only
// the members that the game's scripts call. Nothing is rendered and no sound is played.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Host.destroyed.Add(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = ((GameObject) original).Copy(null);
			copy.transform.position = position;
			return copy;
		}
	}

	/// <summary>
	/// Joins the loaded scene when it is made. Its first component is always its Transform.
	/// </summary>
	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform => (Transform) components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// Calls the method of that name on each script of this object that has one.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in GetComponents<MonoBehaviour>()) behaviour.Call(methodName, value);
		}

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Skip(1)) copy.components.Add(component.Clone(copy));
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Remove() {
			Host.objects.Remove(this);
			foreach (var child in transform.children) child.gameObject.Remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		internal Component Clone(GameObject owner) {
			var copy = (Component) MemberwiseClone();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	/// <summary>
	/// A child's position is its parent's plus its own offset. Rotation is left out.
	/// </summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		private Transform parentTransform;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value + parent.position * -1;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs after delay seconds of scaled time.
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }

		internal void Call(string methodName, params object[] args) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;

		/// <summary>
		/// True while the object lies within a camera's orthographic view, widened by half its scale.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy && Camera.allCameras.Any(camera =>
			Math.Abs(transform.position.x - camera.transform.position.x) <= camera.orthographicSize * camera.aspect + transform.localScale.x / 2 &&
			Math.Abs(transform.position.y - camera.transform.position.y) <= camera.orthographicSize + transform.localScale.y / 2);
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 1;
		public static Camera[] allCameras =>
			Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>
	/// Plays silently: a source is playing from Play until its clip's length has passed in scaled time.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, dopplerLevel = 1;
		public bool mute;
		private bool playing, paused;
		private float end;

		public bool isPlaying => playing && Time.time < end;
		public void Play() {
			playing = true;
			paused = false;
			end = Time.time + (clip == null ? 0 : clip.length);
		}
		public void Pause() {
			paused |= isPlaying;
			playing = false;
		}
		public void UnPause() {
			playing |= paused;
			paused = false;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Texture2D : Object {
		public int width, height;
	}

	public class Sprite : Object {
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
	}

	public static class Resources {
		/// <summary>
		/// Reads a PNG from the Resources folder beside the build, or gives null when there is none.
		/// </summary>
		public static Object Load(string path) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			var header = File.ReadAllBytes(file);
			return new Texture2D {
				name = Path.GetFileName(path),
				width = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)),
				height = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20))
			};
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
	}

	// Sprites are not drawn, so a pivot and a rectangle are never read.
	public struct Vector2 {
		public Vector2(float x, float y) {}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) {}
	}
}
