// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;

		public virtual string name { get; set; } = string.Empty;

		public int GetInstanceID()
		{
			return id;
		}

		internal virtual bool IsDestroyed { get { return false; } }

		internal void NewId()
		{
			id = ++nextId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.IsDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return id;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		/// <summary>
		/// This stub destroys at once, marks only GameObjects and ignores any other Object, unlike
		/// Unity, which delays destruction until after the current Update loop and removes a
		/// component that is passed in.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (!ReferenceEquals(gameObject, null))
			{
				gameObject.MarkDestroyed();
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		internal bool kept;
		public string tag = "Untagged";
		public bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal override bool IsDestroyed { get { return destroyed; } }

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		// The host lists an object's components with it.
		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.owner = this;
			components.Add(component);
			return component;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform.children)
			{
				child.gameObject.MarkDestroyed();
			}
		}

		public static GameObject Find(string name)
		{
			string parentName = null;
			// Only the last path segment and the immediate parent's name are checked, so "a/b/c"
			// compares "a/b" with the parent's name; Unity walks the whole hierarchy path.
			int slash = name.LastIndexOf('/');
			if (slash >= 0)
			{
				parentName = name.Substring(0, slash);
				name = name.Substring(slash + 1);
			}
			foreach (GameObject found in Engine.objects)
			{
				Transform parent = found.transform.parent;
				if (found.active && !found.destroyed && found.name == name &&
					(parentName == null || (parent != null && parent.gameObject.name == parentName)))
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject found in Engine.objects)
			{
				if (found.active && !found.destroyed && found.tag == tag)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		internal override bool IsDestroyed { get { return owner.destroyed; } }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		internal virtual Component Clone(GameObject newOwner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.NewId();
			copy.owner = newOwner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override Component Clone(GameObject newOwner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone(newOwner);
			copy.awoken = copy.started = false;
			return copy;
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine != null && Engine.Step(routine))
			{
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
		}

		public static void print(object message)
		{
			System.Console.WriteLine(message == null ? "Null" : message.ToString());
		}
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Changing rotation here leaves children unchanged, unlike Unity, where rotating a parent
		/// also turns and moves its children.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 move = new Vector3(value.x - worldPosition.x, value.y - worldPosition.y, value.z - worldPosition.z);
				worldPosition = value;
				foreach (Transform child in children)
				{
					child.position = child.position + move;
				}
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}
}
