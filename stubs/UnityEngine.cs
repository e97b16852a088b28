// Stand-in for the Unity engine (UnityEngine): a plain host, not the engine. Objects, components and the scene tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		// Unity-style null: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null, bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.destroyed;
			if (aNull) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Destruction here is immediate: the object is flagged and leaves its parent and
		/// Engine.objects at once, while Unity's Destroy waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				go.transform.attach(null);
				go.destroyTree();
				return;
			}
			Component c = o as Component;
			if (c != null)
			{
				// A Transform is silently left alone here, while Unity refuses it with an error.
				if (c is Transform) return;
				if ((object)c.gameObject != null) c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			o.destroyed = true;
		}

		// Deep copy of a GameObject (children and components); fields that point into the copied
		// hierarchy are remapped to the copies. The copy gets the original's parent.
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if (srcGo == null) return (Object)original.MemberwiseClone();

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<Component>();
			GameObject copy = copyTree(srcGo, map, copies);
			// Unity's one-argument Instantiate makes the clone a root; this stub puts it under the
			// original's parent.
			copy.transform.attach(srcGo.transform.parent);
			foreach (Component c in copies) remapFields(c, map);
			return srcGo == original ? copy : map[original];
		}

		private static GameObject copyTree(GameObject src, Dictionary<Object, Object> map, List<Component> copies)
		{
			// The copy keeps the source name unchanged, while Unity adds "(Clone)" to the top
			// clone's name.
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.rotation = st.rotation;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)c.MemberwiseClone();
				cc.go = go;
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) mb.started = false;
				go.components.Add(cc);
				map[c] = cc;
				copies.Add(cc);
			}
			foreach (Transform child in st.children)
			{
				GameObject cgo = copyTree(child.gameObject, map, copies);
				cgo.transform.attach(t);
			}
			return go;
		}

		// Every instance field of the component's type hierarchy: Objects of the copied hierarchy are
		// remapped; arrays and List<T> get their own copy (elements remapped); delegates are dropped,
		// as Unity does not copy events.
		private static void remapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					Object o = v as Object;
					object m;
					if (o != null)
					{
						if (map.TryGetValue(o, out Object mo)) f.SetValue(c, mo);
					}
					else if (v is Delegate)
					{
						f.SetValue(c, null);
					}
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (remap(a.GetValue(i), map, out m)) a.SetValue(m, i);
						f.SetValue(c, a);
					}
					else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < l.Count; i++)
							if (remap(l[i], map, out m)) l[i] = m;
						f.SetValue(c, l);
					}
				}
			}
		}

		private static bool remap(object v, Dictionary<Object, Object> map, out object m)
		{
			m = null;
			Object o = v as Object;
			if ((object)o == null || !map.TryGetValue(o, out Object mo)) return false;
			m = mo;
			return true;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return (object)go == null ? null : go.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public override string name
		{
			get { return (object)go == null ? base.name : go.name; }
			set { if ((object)go == null) base.name = value; else go.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return (object)go == null ? null : go.GetComponent<T>();
		}

		// Called by AddComponent once the component sits on its GameObject (RequireComponent-like hook).
		internal virtual void added()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.startCoroutine(this, routine);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		private Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!active) return false;
				Transform p = _transform.parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity's AddComponent, no Awake or OnEnable runs here; Start comes later, from
			// Engine.frame.
			T c = new T();
			c.go = this;
			components.Add(c);
			c.added();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if ((object)t != null) return t;
			}
			return null;
		}

		/// <summary>
		/// Unlike Unity's SetActive, no OnEnable or OnDisable messages are sent here.
		/// </summary>
		public void SetActive(bool value)
		{
			if (!value && activeInHierarchy) Engine.stopCoroutines(this);
			active = value;
		}

		// Calls the parameterless method of that name (any visibility) on every component that has it.
		public void SendMessage(string methodName)
		{
			// A name no component has is skipped silently, while Unity's SendMessage by default
			// logs an error when nothing receives it.
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = Engine.findMethod(c.GetType(), methodName);
				if (m == null) continue;
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
		}

		internal void destroyTree()
		{
			foreach (Transform child in _transform.children.ToArray()) child.gameObject.destroyTree();
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Transform : Component
	{
		private Vector3 _localPosition;
		private Vector3 _localScale = Vector3.one;
		private Quaternion _rotation = Quaternion.identity;
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 position
		{
			// Only parent positions are added here; unlike Unity, parent rotation and scale don't
			// change the world position.
			get { return (object)_parent == null ? _localPosition : _parent.position + _localPosition; }
			set { _localPosition = (object)_parent == null ? value : value - _parent.position; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Quaternion rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		// Keeps the world position; null makes it a root.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				attach(value);
				position = p;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Child by name; "a/b" walks down the path. Null when absent.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part) { found = c; break; }
				}
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		internal void attach(Transform p)
		{
			if ((object)_parent != null) _parent.children.Remove(this);
			_parent = p;
			if ((object)p != null) p.children.Add(this);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshFilter : Component
	{
		private Mesh _mesh;

		public Mesh mesh
		{
			get { if ((object)_mesh == null) _mesh = new Mesh(); return _mesh; }
			set { _mesh = value; }
		}
	}

	public class ParticleSystem : Component
	{
		private bool _isPlaying;

		public bool isPlaying { get { return _isPlaying; } }

		public void Play()
		{
			// Nothing clears this flag, so isPlaying stays true after Play, unlike Unity, where it
			// turns false once the system finishes.
			_isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	// Clips are set by the scene (host): a name, a length in seconds and the message its end sends.
	public class Animation : Behaviour
	{
		internal class Clip
		{
			public string name;
			public float length;
			public string endMessage;
		}

		private List<Clip> clips = new List<Clip>();
		private Clip current;
		private float time;
		private int playFrame;

		public bool isPlaying { get { return current != null; } }

		public void addClip(string name, float length, string endMessage)
		{
			clips.RemoveAll(c => c.name == name);
			clips.Add(new Clip { name = name, length = length, endMessage = endMessage });
		}

		public void Play(string name)
		{
			Clip clip = clips.Find(c => c.name == name);
			if (clip == null)
			{
				Debug.Log("Animation: no clip '" + name + "' on " + this.name);
				return;
			}
			current = clip;
			time = 0;
			playFrame = Engine.frameCount;
		}

		internal void step(float dt)
		{
			if (current == null || playFrame == Engine.frameCount) return;
			time += dt;
			if (time < current.length - 1e-4f) return;
			Clip done = current;
			current = null;
			if (done.endMessage != null) gameObject.SendMessage(done.endMessage);
		}
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class Material : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class Mesh : Object
	{
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double resumeAt = -1;
		internal int resumeAfterFrame = -1;
		internal Coroutine waitFor;
		internal bool done;
	}
}
