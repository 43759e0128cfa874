// A stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/
// call, and the few that the host part in example/ needs, doing their work plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// The first component of type T on an active object, or null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.activeInHierarchy)
				{
					T found = go.components.OfType<T>().FirstOrDefault();
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Removes a GameObject, its children and their coroutines at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			EngineLoop.destroyQueue.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		[Obsolete("GameObject.active is obsolete. Use GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active
		{
			get { return activeInHierarchy; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			EngineLoop.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				EngineLoop.Wake(this);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the named method, private ones included, on every behaviour of this object: with
		/// the value where the method takes one, and with none where it takes none.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Send(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Searches this object and then its children, depth first, skipping inactive ones.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!gameObject.activeInHierarchy)
			{
				return null;
			}
			return GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;

		/// <summary>
		/// Runs the routine to its first yield at once, and the rest as frames pass.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.Advance(new EngineLoop.Routine { owner = this, body = routine });
		}

		internal void Send(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				object[] arguments = method.GetParameters().Length == 1 ? new[] { value } : null;
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				EngineLoop.Wake(gameObject);
			}
		}

		public Vector3 up
		{
			get { return rotation.Rotate(Vector3.up); }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string childName)
		{
			return children.FirstOrDefault(child => child.name == childName);
		}

		public void LookAt(Transform target)
		{
			Vector3 to = target.position;
			rotation = Quaternion.LookRotation(new Vector3(to.x - position.x, to.y - position.y, to.z - position.z));
		}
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

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 down
		{
			get { return new Vector3(0, -1, 0); }
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
			return (float)Math.Sqrt(Dot(d, d));
		}

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	/// <summary>
	/// Kept as Euler angles in degrees, applied as Unity applies them: z, then x, then y.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }

		internal Vector3 Rotate(Vector3 v)
		{
			double rx = eulerAngles.x * Math.PI / 180, ry = eulerAngles.y * Math.PI / 180, rz = eulerAngles.z * Math.PI / 180;
			double x = v.x * Math.Cos(rz) - v.y * Math.Sin(rz), y = v.x * Math.Sin(rz) + v.y * Math.Cos(rz), z = v.z;
			double y2 = y * Math.Cos(rx) - z * Math.Sin(rx), z2 = y * Math.Sin(rx) + z * Math.Cos(rx);
			return new Vector3((float)(x * Math.Cos(ry) + z2 * Math.Sin(ry)), (float)y2, (float)(z2 * Math.Cos(ry) - x * Math.Sin(ry)));
		}

		internal static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z), pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			return new Quaternion { eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0) };
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// The upper bound is excluded; where it is not above the lower one, the lower is returned.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	/// <summary>
	/// Waits in scaled time, so it does not end while timeScale is 0.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		string stateName;

		public float speed { get; set; } = 1f;

		public void SetBool(string parameter, bool value)
		{
			bools[parameter] = value;
		}

		public bool GetBool(string parameter)
		{
			return bools.TryGetValue(parameter, out bool value) && value;
		}

		public void SetFloat(string parameter, float value)
		{
			floats[parameter] = value;
		}

		public float GetFloat(string parameter)
		{
			return floats.TryGetValue(parameter, out float value) ? value : 0f;
		}

		public void Play(string state)
		{
			stateName = state;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(stateName);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;

		internal AnimatorStateInfo(string stateName)
		{
			this.stateName = stateName;
		}

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	/// <summary>
	/// There is no physics: the host sends OnTriggerEnter and OnTriggerExit with a collider.
	/// </summary>
	public class Collider : Component
	{
	}

	/// <summary>
	/// The stand-in's own player loop, since Unity's has no public face: the host runs frames with
	/// Run and starts a fresh scene with Clear.
	/// </summary>
	public static class EngineLoop
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal bool realtime;
			internal double until;
		}

		/// <summary>
		/// One frame lasts 0.02 real seconds.
		/// </summary>
		const double frameTime = 0.02;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static double realNow, scaledNow;

		/// <summary>
		/// Runs frames until the given real seconds have passed.
		/// </summary>
		public static void Run(float seconds)
		{
			for (double end = realNow + seconds - 1e-6; realNow < end;)
			{
				Frame();
			}
		}

		/// <summary>
		/// Removes every object and coroutine, and forgets the scene asked for, for a fresh scene.
		/// PlayerPrefs and timeScale stay, as they do across Unity's scene loads.
		/// </summary>
		public static void Clear()
		{
			objects.ForEach(go => go.destroyed = true);
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			SceneManagement.SceneManager.requestedScene = null;
		}

		/// <summary>
		/// Sends Awake and OnEnable to the behaviours below go that have just become active.
		/// </summary>
		internal static void Wake(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (active && !behaviour.awoken)
				{
					behaviour.awoken = true;
					behaviour.Send("Awake");
				}
				if (active && !behaviour.enabledNow)
				{
					behaviour.enabledNow = true;
					behaviour.Send("OnEnable");
				}
				behaviour.enabledNow = active;
			}
			go.transform.children.ToList().ForEach(child => Wake(child.gameObject));
		}

		internal static void Advance(Routine routine)
		{
			if (routine.owner.gameObject.destroyed || !routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			object wait = routine.body.Current;
			routine.realtime = wait is WaitForSecondsRealtime;
			routine.until = (routine.realtime ? realNow : scaledNow) + ((wait as WaitForSeconds)?.seconds ?? (wait as WaitForSecondsRealtime)?.seconds ?? 0);
			if (!routines.Contains(routine))
			{
				routines.Add(routine);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToList())
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (!go.destroyed && go.activeInHierarchy)
					{
						yield return behaviour;
					}
				}
			}
		}

		static void Frame()
		{
			realNow += frameTime;
			Time.deltaTime = (float)frameTime * Time.timeScale;
			scaledNow += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour behaviour in Live())
				{
					behaviour.Send("FixedUpdate");
				}
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				behaviour.Send("Update");
			}
			foreach (Routine routine in routines.ToList())
			{
				if ((routine.realtime ? realNow : scaledNow) + 1e-6 >= routine.until)
				{
					Advance(routine);
				}
			}
			foreach (GameObject go in destroyQueue.ToList())
			{
				go.transform.parent?.children.Remove(go.transform);
				Remove(go);
			}
			destroyQueue.Clear();
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			routines.RemoveAll(routine => routine.owner.gameObject == go);
			go.transform.children.ForEach(child => Remove(child.gameObject));
		}
	}
}
