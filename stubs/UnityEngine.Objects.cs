// Stand-in for the Unity engine (UnityEngine): its objects, components and assets, written from what
// the scripts in src/ call. Not Unity; a plain replacement so the scripts run here (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null and converts to false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones the object with its components and children; the copy is named "X(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Changed();
			return copy;
		}

		/// <summary>Destroys at the end of the frame, or once t scaled seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			var component = target as Component;
			(component != null ? component.gameObject : (GameObject)target).keep = true;
		}

		/// <summary>Live objects, or components of live objects, in an array of the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var o in Engine.Live())
			{
				if (type.IsInstanceOfType(o)) found.Add(o);
				foreach (var c in o.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var array = System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, keep;
		/// <summary>Stand-in only: a prefab is kept out of the scene (never found, updated or unloaded).</summary>
		public bool isPrefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			Engine.objects.Add(this);
			Engine.Changed();
		}

		public GameObject gameObject { get { return this; } }

		public bool active { get { return activeSelf; } set { activeSelf = value; Engine.Changed(); } }

		internal GameObject root { get { var t = transform; while (t.parentT != null) t = t.parentT; return t.gameObject; } }

		/// <summary>Live: in the scene, not destroyed, and it and its parents are active.</summary>
		internal bool live
		{
			get
			{
				for (var t = transform; ; t = t.parentT)
				{
					if (!t.gameObject.activeSelf || t.gameObject.destroyed) return false;
					if (t.parentT == null) return !t.gameObject.isPrefab;
				}
			}
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parentT = parent;
			if (parent != null) parent.children.Add(copy.transform);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components) copy.components.Add(c.Clone(copy));
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			Engine.Changed();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Calls the method on every MonoBehaviour of this object and its active children, disabled ones too.</summary>
		public void BroadcastMessage(string methodName, object parameter = null)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) Engine.Invoke((MonoBehaviour)c, methodName, parameter);
			foreach (var child in transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.BroadcastMessage(methodName, parameter);
		}

		public static GameObject Find(string name) { return Engine.Live().Find(o => o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().Find(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().FindAll(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void BroadcastMessage(string methodName, object parameter = null) { gameObject.BroadcastMessage(methodName, parameter); }

		internal virtual Component Clone(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>Parents add their position and rotation to their children's; their scale is not applied.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Transform(GameObject owner) { gameObject = owner; }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : Quaternion.Euler(parentT.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parentT == null ? value : Quaternion.Euler(value.eulerAngles - parentT.rotation.eulerAngles); }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				var world = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.Changed();
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 right
		{
			get
			{
				double z = rotation.eulerAngles.z * Math.PI / 180;
				return new Vector3((float)Math.Cos(z), (float)Math.Sin(z), 0);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = Quaternion.Euler(localRotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; Engine.Changed(); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started, wasLive;

		/// <summary>Runs the routine at once up to its first yield; the player loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		internal override Component Clone(GameObject owner)
		{
			var copy = (MonoBehaviour)base.Clone(owner);
			copy.started = copy.wasLive = false;
			return copy;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>A box at the object's position, sized by the absolute local scale.</summary>
	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool fixedAngle;

		/// <summary>A unit mass: the force times the step time is added to the velocity.</summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	/// <summary>There is no sound device: it records what it is told to play and never reports playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get { return false; } }
		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { played.Add(oneShot); }

		internal override Component Clone(GameObject owner)
		{
			var copy = (AudioSource)base.Clone(owner);
			copy.played = new List<AudioClip>();
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		public readonly int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>Row by row from the bottom left.</summary>
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
	}
}
