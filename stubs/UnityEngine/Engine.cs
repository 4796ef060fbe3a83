// Stand-in for the Unity engine: objects, hierarchy, the frame loop, time, input and quitting,
// only as far as the game's scripts use them, plus what a host needs to drive a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent == null ? null : parent.transform;
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Host.components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// A child's position is its parent's plus its localPosition; rotation and scale are not
	/// inherited. Angles are degrees, and only the yaw (y) turns forward and right.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles;
		private const float radians = (float)Math.PI / 180f;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value + parent.position * -1f; }
		}

		public Vector3 forward
		{
			get { float yaw = localEulerAngles.y * radians; return new Vector3(Mathf.Sin(yaw), 0f, Mathf.Cos(yaw)); }
		}

		public Vector3 right
		{
			get { float yaw = localEulerAngles.y * radians; return new Vector3(Mathf.Cos(yaw), 0f, -Mathf.Sin(yaw)); }
		}

		public void Translate(Vector3 translation)
		{
			localPosition += translation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localEulerAngles += axis * angle;
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position + position * -1f;
			float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) / radians;
			localEulerAngles = new Vector3(pitch, Mathf.Atan2(d.x, d.z) / radians, 0f);
		}
	}

	/// <summary>
	/// Start, Update and invoked methods are private in the scripts, so they are called by name.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;
		private List<Repeat> repeats = new List<Repeat>();

		private class Repeat
		{
			public string methodName;
			public float due;
			public float rate;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeats.Add(new Repeat { methodName = methodName, due = Host.time + time, rate = repeatRate });
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(this, args);
			}
		}

		internal void RunInvokes()
		{
			foreach (Repeat repeat in repeats)
			{
				// The small margin keeps float sums of the fixed step from missing a due time.
				if (Host.time >= repeat.due - 0.001f)
				{
					repeat.due += repeat.rate;
					Call(repeat.methodName);
				}
			}
		}
	}

	/// <summary>
	/// What a host uses to drive the scene: the objects in creation order and one fixed frame.
	/// </summary>
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Component> components = new List<Component>();
		public static int frameCount;

		public static float time
		{
			get { return frameCount * Time.deltaTime; }
		}

		public static void Reset()
		{
			objects.Clear();
			components.Clear();
			frameCount = 0;
			Input.held.Clear();
			Input.down.Clear();
			Application.hasQuit = false;
		}

		public static void RunFrame()
		{
			List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.Call("Update");
				}
			}
			foreach (Rigidbody body in components.OfType<Rigidbody>())
			{
				if (!body.isKinematic && body.gameObject.activeInHierarchy)
				{
					body.transform.position += body.velocity * Time.deltaTime;
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.RunInvokes();
			}
			Input.down.Clear();
			frameCount++;
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
	}

	public enum KeyCode
	{
		Space, Escape, J, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	/// <summary>
	/// The host puts a key in down for the frame it is pressed in and in held while it is held.
	/// </summary>
	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			bool horizontal = axisName == "Horizontal";
			float plus = held.Contains(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1f : 0f;
			return plus - (held.Contains(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1f : 0f);
		}
	}

	public static class Application
	{
		public static bool hasQuit;

		public static void Quit()
		{
			hasQuit = true;
		}
	}
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.Rendering { }
