// Stand-in for the Unity engine: what the game calls. Nothing is drawn; a frame calls the
// scripts' lifecycle methods, found by name as Unity does.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		public static readonly List<MonoBehaviour> All = new List<MonoBehaviour>();
		private static readonly MainThread _mainThread = new MainThread();
		private bool _started;

		// No scene is unloaded here.
		public static void DontDestroyOnLoad(GameObject target) { }

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		public static void RunFrame(float deltaTime)
		{
			SynchronizationContext.SetSynchronizationContext(_mainThread);
			_mainThread.Run();
			Time.deltaTime = deltaTime;
			foreach (var behaviour in All)
			{
				if (behaviour.gameObject.activeSelf)
				{
					if (!behaviour._started)
						behaviour.Call("Start");
					behaviour._started = true;
					behaviour.Call("Update");
				}
			}
			foreach (var behaviour in All)
				if (behaviour.gameObject.activeSelf)
					behaviour.Call("LateUpdate");
		}

		// Async calls start and end on the main thread; a frame first waits for those under way.
		private class MainThread : SynchronizationContext
		{
			private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
			private int _pending;

			public override void Post(SendOrPostCallback callback, object state) => _work.Add(() => callback(state));
			public override void OperationStarted() => _pending++;
			public override void OperationCompleted() => _pending--;

			public void Run()
			{
				while (_work.TryTake(out var work, _pending > 0 ? -1 : 0))
					work();
			}
		}
	}

	public class GameObject
	{
		public readonly Transform transform = new Transform();
		private readonly List<Component> _components = new List<Component>();

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// The name is ignored here; Unity keeps it as the object's name.
		/// </summary>
		public GameObject(string name) { }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			_components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				MonoBehaviour.All.Add(behaviour);
				// Awake runs here even when the object is inactive; Unity delays it until the
				// object is first activated.
				behaviour.Call("Awake");
				if (activeSelf)
					behaviour.Call("OnEnable");
			}
			return component;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (var component in _components)
				(component as MonoBehaviour)?.Call(value ? "OnEnable" : "OnDisable");
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector2
	{
		/// <summary>
		/// The arguments are dropped here; Unity's Vector2 stores x and y.
		/// </summary>
		public Vector2(float x, float y) { }
	}

	public struct Rect
	{
		/// <summary>
		/// Nothing is stored here; Unity's Rect keeps position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public static class Random
	{
		/// <summary>
		/// The result never reaches max here; Unity's float Range can also return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
	}

	public class Animator : Component
	{
		public void Play(string stateName) => Console.WriteLine("animator plays " + stateName);
	}

	public class Texture2D
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Only a PNG's size is read.
		public bool LoadImage(byte[] data)
		{
			// JPG data returns false here; Unity's LoadImage also decodes JPG.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			return true;
		}
	}

	public class Sprite
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount;
		public Sprite sprite;
	}

	public class Button : Component { }
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.Networking { }
