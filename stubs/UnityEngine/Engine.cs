// Stand-in for the Unity engine: the player loop, scenes, time, screen, input and resources.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly List<KeyValuePair<string, System.Action>> scenes = new List<KeyValuePair<string, System.Action>>();
		static bool inFrame;
		static string pendingLevel;

		// The scene's objects in creation order (the host lists and searches them).
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void AddScene(string name, System.Action build)
		{
			scenes.Add(new KeyValuePair<string, System.Action>(name, build));
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame)
			{
				pendingLevel = name;
				return;
			}
			System.Action build = scenes.Find(scene => scene.Key == name).Value;
			foreach (GameObject gameObject in objects)
			{
				if (!Root(gameObject).kept)
				{
					gameObject.destroyed = true;
				}
			}
			objects.RemoveAll(gameObject => gameObject.destroyed);
			Application.loadedLevelName = name;
			build();
			AwakeAll(objects);
		}

		internal static string SceneName(int index)
		{
			return scenes[index].Key;
		}

		static GameObject Root(GameObject gameObject)
		{
			Transform transform = gameObject.transform;
			while (transform.parent != null)
			{
				transform = transform.parent;
			}
			return transform.gameObject;
		}

		public static void Frame()
		{
			inFrame = true;
			// A frame always lasts a fixed 0.02 s scaled by timeScale, so 50 frames make one
			// second of game time. Unity measures the real time between frames.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakeAll(objects);
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.gameObject.active && !behaviour.IsDestroyed)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				if (Running(behaviour))
				{
					Call(behaviour, "Update");
				}
			}
			// A coroutine moves one step per frame whatever it yielded, so a WaitForSeconds or a
			// nested routine waits just one frame here. Unity waits for the yielded instruction
			// instead.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
			{
				if (coroutine.Key.IsDestroyed || !Step(coroutine.Value))
				{
					coroutines.Remove(coroutine);
				}
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				if (Running(behaviour))
				{
					Call(behaviour, "OnGUI");
				}
			}
			objects.RemoveAll(gameObject => gameObject.destroyed);
			coroutines.RemoveAll(coroutine => coroutine.Key.IsDestroyed);
			inFrame = false;
			string level = pendingLevel;
			pendingLevel = null;
			if (level != null)
			{
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		static bool Running(MonoBehaviour behaviour)
		{
			return behaviour.started && behaviour.enabled && behaviour.gameObject.active && !behaviour.IsDestroyed;
		}

		static List<MonoBehaviour> Behaviours(bool startedOnly)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && (!startedOnly || behaviour.started))
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		static void AwakeAll(List<GameObject> gameObjects)
		{
			foreach (GameObject gameObject in gameObjects.ToArray())
			{
				foreach (Component component in gameObject.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !behaviour.awoken && gameObject.active && !gameObject.destroyed)
					{
						behaviour.awoken = true;
						Call(behaviour, "Awake");
					}
				}
			}
		}

		// Runs a coroutine to its next yield; false when it has ended (or failed).
		internal static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (System.Exception e)
			{
				System.Console.Error.WriteLine(e);
				return false;
			}
		}

		// Calls a script's message method found by reflection; an exception goes to standard error.
		internal static object Call(object target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
			{
				return null;
			}
			try
			{
				return info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<GameObject, GameObject> clones = new Dictionary<GameObject, GameObject>();
			GameObject clone = CloneTree(original, original.transform.position, position, clones);
			clone.name = original.name + "(Clone)";
			clone.transform.rotation = rotation;
			foreach (GameObject copy in clones.Values)
			{
				foreach (Component component in copy.components)
				{
					foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						GameObject target = field.GetValue(component) as GameObject;
						// Only fields typed GameObject that point into the copied tree are
						// redirected to their copies. Fields holding components keep pointing at
						// the original's, whereas Unity redirects component references too.
						if (field.FieldType == typeof(GameObject) && !ReferenceEquals(target, null) && clones.ContainsKey(target))
						{
							field.SetValue(component, clones[target]);
						}
					}
				}
			}
			AwakeAll(new List<GameObject>(clones.Values));
			return clone;
		}

		static GameObject CloneTree(GameObject original, Vector3 from, Vector3 to, Dictionary<GameObject, GameObject> clones)
		{
			GameObject clone = new GameObject(original.name);
			clones[original] = clone;
			clone.tag = original.tag;
			clone.active = original.active;
			Vector3 position = original.transform.position;
			clone.transform.position = new Vector3(to.x + position.x - from.x, to.y + position.y - from.y, to.z + position.z - from.z);
			clone.transform.rotation = original.transform.rotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					clone.components.Add(component.Clone(clone));
				}
			}
			foreach (Transform child in original.transform.children)
			{
				CloneTree(child.gameObject, from, to, clones).transform.parent = clone.transform;
			}
			return clone;
		}

		// The host reports that two objects touch.
		public static void Contact(GameObject a, GameObject b)
		{
			Collider colliderA = Touchable(a), colliderB = Touchable(b);
			if (colliderA == null || colliderB == null)
			{
				return;
			}
			if (colliderA.isTrigger || colliderB.isTrigger)
			{
				Send(a, "OnTriggerEnter", colliderB);
				Send(b, "OnTriggerEnter", colliderA);
			}
			else
			{
				Send(a, "OnCollisionEnter", new Collision(colliderB, false));
				Send(b, "OnCollisionEnter", new Collision(colliderA, false));
			}
		}

		// The host reports that two objects stop touching.
		public static void Separate(GameObject a, GameObject b)
		{
			Collider colliderA = Touchable(a), colliderB = Touchable(b);
			if (colliderA != null && colliderB != null)
			{
				Send(a, "OnCollisionExit", new Collision(colliderB, true));
				Send(b, "OnCollisionExit", new Collision(colliderA, true));
			}
		}

		static Collider Touchable(GameObject gameObject)
		{
			if (gameObject == null || !gameObject.active)
			{
				return null;
			}
			Collider collider = gameObject.collider;
			return collider != null && collider.enabled ? collider : null;
		}

		static void Send(GameObject gameObject, string message, object argument)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour)
				{
					Call(component, message, argument);
				}
			}
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate;
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine runs it, unlike Unity, which reports
		/// the actual platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(Engine.SceneName(index));
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1240 by 600 unless a caller assigns it, unlike Unity, which
		/// reports the real display.
		/// </summary>
		public static int width = 1240;
		public static int height = 600;
		public static bool showCursor = true;
	}

	public enum KeyCode
	{
		O,
		P,
		Space,
		DownArrow,
		Mouse0
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static string typed = string.Empty;
		public static Vector3 mousePosition;

		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down.Contains(KeyCode.Mouse0);
		}

		public static void Press(KeyCode key)
		{
			if (held.Add(key))
			{
				down.Add(key);
			}
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
		}

		public static void Type(string text)
		{
			typed += text;
		}

		internal static void EndFrame()
		{
			down.Clear();
			typed = string.Empty;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset))
			{
				return asset;
			}
			// A path that was never added gives a new Texture2D named after the last path segment,
			// for example "Textures/Blocked" gives "Blocked". Unity returns null for a missing
			// resource.
			return new Texture2D { name = path.Substring(path.LastIndexOf('/') + 1) };
		}

		// The host registers an asset (a prefab leaves the scene).
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			GameObject prefab = asset as GameObject;
			if (!ReferenceEquals(prefab, null))
			{
				RemoveTree(prefab);
			}
		}

		static void RemoveTree(GameObject gameObject)
		{
			Engine.objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
			{
				RemoveTree(child.gameObject);
			}
		}
	}
}
