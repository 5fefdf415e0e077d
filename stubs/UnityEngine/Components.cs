// Stand-in for the Unity engine: the components, assets and GUI calls the scripts use, without a
// renderer or a physics simulation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone(GameObject newOwner)
		{
			Renderer copy = (Renderer)base.Clone(newOwner);
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce(Vector3 force)
		{
			// Adds the whole force to velocity at once, so a force of 200 upward gives a velocity
			// of 200 on that call. Unity's default ForceMode.Force instead scales the change by
			// mass and the physics time step.
			velocity = velocity + force;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// Stand-in: the box around the object's position that Physics.Linecast tests.
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height;
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public Collider collider;

		// As in Unity, a collision that ends has no contact points.
		internal Collision(Collider other, bool ended)
		{
			collider = other;
			contacts = ended ? new ContactPoint[0] : new ContactPoint[] { new ContactPoint { otherCollider = other } };
		}
	}

	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end)
		{
			foreach (GameObject gameObject in Engine.objects)
			{
				Collider collider = gameObject.collider;
				if (gameObject.active && !gameObject.destroyed && collider != null && collider.enabled &&
					Crosses(start, end, gameObject.transform.position, collider.size))
				{
					return true;
				}
			}
			return false;
		}

		static bool Crosses(Vector3 start, Vector3 end, Vector3 center, Vector3 size)
		{
			float[] from = { start.x, start.y, start.z }, to = { end.x, end.y, end.z };
			float[] middle = { center.x, center.y, center.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			float enter = 0, leave = 1;
			for (int axis = 0; axis < 3; axis++)
			{
				float min = middle[axis] - half[axis], max = middle[axis] + half[axis], direction = to[axis] - from[axis];
				if (direction == 0)
				{
					if (from[axis] < min || from[axis] > max)
					{
						return false;
					}
					continue;
				}
				float t1 = (min - from[axis]) / direction, t2 = (max - from[axis]) / direction;
				enter = System.Math.Max(enter, System.Math.Min(t1, t2));
				leave = System.Math.Min(leave, System.Math.Max(t1, t2));
			}
			return enter <= leave;
		}
	}

	public class Animation : Behaviour
	{
		// Stand-in: how long, in seconds of game time, a clip plays.
		public float length = 1;
		float playingUntil = -1;

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play(string animation)
		{
			playingUntil = Time.time + length;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;

		/// <summary>
		/// Plays nothing in this stub, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width &&
				screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		// What the scripts' OnGUI drew in the last frame: button labels, text field texts, texture names.
		public static readonly List<string> Drawn = new List<string>();
		static bool focusTaken;

		internal static void BeginFrame()
		{
			Drawn.Clear();
			focusTaken = false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// Returns false here whatever happens, so an OnGUI button never reports a click. Unity
			// returns true on the frame the button is clicked.
			Drawn.Add(text);
			return false;
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (!focusTaken)
			{
				focusTaken = true;
				text += Input.typed;
			}
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			Drawn.Add(text);
			return text;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Drawn.Add(image == null ? string.Empty : image.name);
		}
	}
}
