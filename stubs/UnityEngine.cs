// Stand-in for the Unity engine, which can't be had here: only the members that src/ and example/ call.
// World is the host's side: one Frame() runs Unity's player loop once, Clear() empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class World
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static AsyncOperation pendingLoad;
		static int pendingIndex;
		public static Action<int> sceneLoader;

		public static void Clear() { objects.Clear(); coroutines.Clear(); pendingLoad = null; Input.touches = new Touch[0]; }

		internal static void Load(int index, AsyncOperation op) { pendingIndex = index; pendingLoad = op; }

		public static void Frame()
		{
			if (pendingLoad != null) {
				var op = pendingLoad;
				Clear();
				sceneLoader(pendingIndex);
				op.isDone = true;
			}
			foreach (var b in Behaviours().Where(b => !b.started).ToList()) { b.started = true; Send(b, "Start"); }
			foreach (var b in Behaviours()) Send(b, "Update");
			Resume(false);
			foreach (var b in Behaviours()) Send(b, "LateUpdate");
			Resume(true);
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>
		/// A Start that returns IEnumerator is only called, so its body never runs, whereas Unity
		/// runs it as a coroutine.
		/// </summary>
		internal static void Send(object target, string message) =>
			target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static Coroutine Start(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.routine.MoveNext()) c.wait = c.routine.Current;
			else { c.done = true; coroutines.Remove(c); }
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList()) {
				if (c.done || !coroutines.Contains(c) || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.wait is Coroutine w && !w.done || c.wait is AsyncOperation op && !op.isDone) continue;
				Step(c);
			}
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only null is false here; in Unity a destroyed object is false too.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			World.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is sent even on an inactive object, whereas Unity waits until the object is
			// first activated.
			var c = new T { gameObject = this };
			components.Add(c);
			World.Send(c, "Awake");
			if (activeSelf) World.Send(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Deactivating sends no OnDisable and leaves coroutines running; Unity sends OnDisable and
		/// stops the behaviours' coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling) foreach (var c in components.ToList()) World.Send(c, "OnEnable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) => World.Start(routine);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal object wait;
		internal bool done;
	}

	public class WaitForEndOfFrame { }

	public class AsyncOperation { public bool isDone { get; internal set; } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
	}

	public class RectTransform : Transform { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(new N.Vector2(a.x, a.y), new N.Vector2(b.x, b.y));
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		internal N.Vector3 n => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		/// <summary>
		/// A zero vector gives NaN here, where Unity returns 0.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float cos = N.Vector3.Dot(N.Vector3.Normalize(from.n), N.Vector3.Normalize(to.n));
			return MathF.Acos(Math.Clamp(cos, -1f, 1f)) * 180f / MathF.PI;
		}

		public override string ToString() => $"({x:F3}, {y:F3}, {z:F3})";
	}

	public struct Quaternion
	{
		N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180f, x * MathF.PI / 180f, z * MathF.PI / 180f) };

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
			new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };

		public static Vector3 operator *(Quaternion r, Vector3 v) => Vector3.From(N.Vector3.Transform(v.n, r.q));
		/// <summary>
		/// Exact comparison, where Unity's == counts nearly equal rotations as equal.
		/// </summary>
		public static bool operator ==(Quaternion a, Quaternion b) => a.q == b.q;
		public static bool operator !=(Quaternion a, Quaternion b) => a.q != b.q;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float Abs(float f) => Math.Abs(f);
	}

	/// <summary>
	/// A fixed 0.02 seconds a frame, where Unity measures the last frame, so 40 frames are 0.8
	/// seconds.
	/// </summary>
	public static class Time { public static float deltaTime => 0.02f; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets the touches of each frame: they stand in for the phone's screen.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public Transform transform; }

	public class BoxCollider : Component { }

	/// <summary>An orthographic camera looking along +z: one world unit is 100 screen pixels.</summary>
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray { origin = new Vector3(position.x / 100f, position.y / 100f, transform.position.z) };
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active object with a BoxCollider whose box holds the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			var found = World.objects
				.Where(o => o.activeSelf && o.GetComponent<BoxCollider>() != null)
				.Select(o => o.transform)
				.Where(t => Math.Abs(t.position.x - ray.origin.x) <= t.localScale.x / 2 && Math.Abs(t.position.y - ray.origin.y) <= t.localScale.y / 2
					&& t.position.z >= ray.origin.z)
				.OrderBy(t => t.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = found };
			return found != null;
		}
	}

	/// <summary>OpenURL prints the URL that the phone would open; a level load is built by World.sceneLoader.</summary>
	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Console.WriteLine("LoadLevelAsync " + index);
			var op = new AsyncOperation();
			World.Load(index, op);
			return op;
		}
	}

	public class AudioSource : Component
	{
		bool paused;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { paused = paused || isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying = isPlaying || paused; paused = false; }
	}

	public class CanvasGroup : Component { public float alpha = 1; }

	public class Sprite : Object { }
}
