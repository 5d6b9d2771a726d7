// A plain stand-in for the Unity engine (namespace UnityEngine): only the members that the
// game's scripts call. It is not Unity; Host.cs runs the scripts as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public static Vector2 zero => new Vector2(0f, 0f);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

		public override string ToString() => "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => "(x:" + x.ToString("0.###") + ", y:" + y.ToString("0.###") + ", width:" + width.ToString("0.###") + ", height:" + height.ToString("0.###") + ")";
	}

	public class SerializeField : Attribute
	{
	}

	public class Sprite
	{
		public string name;
	}

	public class GameObject
	{
		public string name;

		public bool activeSelf = true;

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (Host.loaded && activeSelf)
			{
				Host.Enable(component);
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Searches children whether they are active or not; Unity by default skips inactive ones.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
			{
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeSelf;
			activeSelf = value;
			if (value && !wasActive && Host.loaded)
			{
				foreach (Component component in components.ToList())
				{
					Host.Enable(component);
				}
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Transform parent;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// World position here just adds parent positions and ignores parent rotation and scale,
		/// which Unity applies.
		/// </summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
			}
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A settable field here; in Unity, RectTransform.rect is read-only and computed from the
		/// layout.
		/// </summary>
		public Rect rect;

		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(System.Collections.IEnumerator routine) => Host.StartRoutine(routine);

		public void StartCoroutine(string methodName, object value = null)
		{
			object[] args = value == null ? null : new object[1] { value };
			StartCoroutine((System.Collections.IEnumerator)Host.Find(GetType(), methodName).Invoke(this, args));
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Defaults to all zeros here; Unity's Camera.rect defaults to the full viewport, 0, 0, 1,
		/// 1.
		/// </summary>
		public Rect rect;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Host side: set once Play has been called.</summary>
		public bool played;

		public void Play() => played = true;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	public static class Time
	{
		public static float time, deltaTime = 1f / 60f;
	}

	public static class Input
	{
		public static bool anyKey;

		public static int touchCount;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
