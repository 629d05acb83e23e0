// Stand-in for the Unity engine, which is the host and is not rebuilt: only the members these
// scripts call, with the Unity rules they rely on. It renders nothing and makes no sound, and
// models no rotation in positions, no scale and no gravity. Engine.cs runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string mName = string.Empty;
		internal bool mDestroyed = false;

		public virtual string name { get { return mName; } set { mName = value; } }

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			return (aNull || bNull) ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be cloned here; a component throws InvalidCastException, while
		/// Unity clones the component's GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).Root.mScene = Engine.KEPT; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.sObjects)
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal string mScene;				// null for an asset
		internal bool mActiveSelf = true;
		/// <summary>
		/// Any string is accepted as a tag here, and FindGameObjectsWithTag returns an empty array
		/// for an unknown one; Unity throws for a tag the project does not define, in both places.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			mScene = Engine.SceneForNew();
			if (mScene != null) Engine.sObjects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }

		internal GameObject Root
		{
			get
			{
				Transform t = transform;
				while (t.parent != null) t = t.parent;
				return t.gameObject;
			}
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (transform.parent == null ? mScene != null : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			Engine.Wake(this);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !Engine.sDeferAwake && activeInHierarchy) Engine.Awake(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

		/// <summary>
		/// Inactive children are searched too, unlike Unity, which by default returns a component
		/// only from an active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, methodName);
		}

		public static GameObject Find(string name)
		{
			return Engine.sObjects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.sObjects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken = false;
		internal bool mStarted = false;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localEulerAngles = Vector3.zero;

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 world = position;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return (mParent == null) ? localPosition : mParent.position + localPosition; }
			set { localPosition = (mParent == null) ? value : value - mParent.position; }
		}

		public Vector3 eulerAngles
		{
			// Angles are plain signed sums, so -10 stays -10; Unity reads eulerAngles back in 0 to
			// 360, giving 350.
			get { return (mParent == null) ? localEulerAngles : mParent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = (mParent == null) ? value : value - mParent.eulerAngles; }
		}

		public int childCount { get { return mChildren.Count; } }
		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
		public Transform GetChild(int index) { return mChildren[index]; }
		/// <summary>
		/// Only direct children are matched, by exact name; Unity's Find also takes a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) { return mChildren.FirstOrDefault(child => child.name == name); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Components are compared exactly here, while Unity's == counts vectors within a tiny
		/// distance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	}

	public class Camera : Behaviour { }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger = false;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class AudioClip : Object { }

	// Makes no sound: a clip plays from Play until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop = false;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float smoothDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Random
	{
		private static System.Random sRandom = new System.Random();

		public static int Range(int min, int max) { return sRandom.Next(min, max); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.sHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.sDown.Contains(key); }
	}

	public enum KeyCode
	{
		Return, Escape, Space, Minus, Equals, Period, Semicolon, Quote, LeftBracket, RightBracket,
		Alpha0, A, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, Y, Z,
		UpArrow, DownArrow, LeftArrow, RightArrow
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Transform rectTransform { get { return transform; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.Load(sceneName, mode == LoadSceneMode.Additive);
		}

		public static void UnloadSceneAsync(string sceneName) { Engine.Unload(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.sActive }; }
	}
}

namespace UnityEngine.Events
{
}
