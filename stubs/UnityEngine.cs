// A plain stand-in for the Unity engine: only the members that src/ calls, and a frame loop
// (Engine.Run) doing the engine's part. Nothing is drawn and no physics runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator *(float d, Vector3 a) => d * (N.Vector3)a;
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;

		// Unity turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);

		public static Quaternion LookRotation(Vector3 forward)
		{
			if ((N.Vector3)forward == N.Vector3.Zero)
				return N.Quaternion.Identity;
			return N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -(N.Vector3)forward, N.Vector3.UnitY));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, t);
	}

	public static class Mathf
	{
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Random
	{
		static System.Random random = new();

		/// <summary>
		/// Unity's float Range can return max itself; this one never does, since NextDouble stays
		/// below 1.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 1/60 s for every frame, matching the 60 frames a second of Engine.Run; in Unity
		/// it varies from frame to frame.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input
	{
		public static bool leftButtonHeld;

		public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
		public static bool GetButton(string buttonName) => buttonName == "Fire1" && leftButtonHeld;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this process only, and for ints only; Unity saves PlayerPrefs to disk
		/// and also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> ints = new();

		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static T FindObjectOfType<T>() where T : Object => GameObject.all.Where(g => g.Live).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		/// <summary>
		/// Copies only the original's own components, shallowly and without children; Unity's
		/// Instantiate clones the whole hierarchy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			foreach (Component component in original.components.Where(c => !(c is Transform)))
				copy.Add((Component)component.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = (Transform)Add(new Transform());
		}

		internal bool Live => activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			component.Send("Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new();
		public Vector3 localPosition;
		public Quaternion localRotation = N.Quaternion.Identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		N.Matrix4x4 World => N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation) * N.Matrix4x4.CreateTranslation(localPosition) * (parent?.World ?? N.Matrix4x4.Identity);

		public Vector3 position
		{
			get => World.Translation;
			set
			{
				N.Matrix4x4.Invert(parent?.World ?? N.Matrix4x4.Identity, out N.Matrix4x4 toLocal);
				localPosition = N.Vector3.Transform(value, toLocal);
			}
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : (Quaternion)N.Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation);

		// Read back in Unity's z, x, y order, each angle in 0..360.
		public Vector3 localEulerAngles
		{
			get
			{
				Quaternion q = localRotation;
				return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
					Degrees(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
					Degrees(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
			}
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		static float Degrees(double radians) => (float)(radians * 180 / Math.PI + 360) % 360;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.calls.Add((this, methodName, Time.time + time, repeatRate));
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Animator : Behaviour
	{
		/// <summary>
		/// Empty: no state is played, unlike Unity's Animator.
		/// </summary>
		public void Play(string stateName) { }
	}

	/// <summary>
	/// Only stores velocity; with no physics step, nothing moves a body as Unity would.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// Prints the clip name instead of playing sound.
		/// </summary>
		public void Play() => Console.WriteLine("Playing " + clip.name);
	}

	public static class Engine
	{
		static int frame, loadedFrame;
		static HashSet<MonoBehaviour> started = new();
		static List<(MonoBehaviour behaviour, IEnumerator routine, int frame, float wake)> routines = new();
		internal static List<(MonoBehaviour behaviour, string method, float time, float repeatRate)> calls = new();

		public static void Run(float seconds)
		{
			for (int n = (int)MathF.Round(seconds * 60); n > 0; n--)
			{
				frame++;
				Time.time = frame / 60f;
				Time.timeSinceLevelLoad = (frame - loadedFrame) / 60f;
				List<MonoBehaviour> behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
				foreach (MonoBehaviour behaviour in behaviours.Where(Live).Where(started.Add).ToList())
					behaviour.Send("Start");
				foreach (MonoBehaviour behaviour in behaviours.Where(Live))
					behaviour.Send("Update");
				foreach (var r in routines.ToList())
				{
					if (Live(r.behaviour) && frame > r.frame && Time.time >= r.wake)
					{
						routines.Remove(r);
						Step(r.behaviour, r.routine);
					}
				}
				foreach (var c in calls.ToList())
				{
					if (Live(c.behaviour) && Time.time >= c.time)
					{
						calls.Remove(c);
						if (c.repeatRate > 0)
							calls.Add((c.behaviour, c.method, c.time + c.repeatRate, c.repeatRate));
						c.behaviour.Send(c.method);
					}
				}
				foreach (MonoBehaviour behaviour in behaviours.Where(Live))
					behaviour.Send("LateUpdate");
			}
		}

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.Live;

		internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((behaviour, routine, frame, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
		}

		internal static void Load()
		{
			GameObject.all.Clear();
			started.Clear();
			routines.Clear();
			calls.Clear();
			loadedFrame = frame;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Font font;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		float fill = 1;

		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// Clears every object, routine and pending call at once, so objects made right after the
		/// call form the new scene; Unity finishes a LoadScene in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.Load();
			active.name = sceneName;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}
