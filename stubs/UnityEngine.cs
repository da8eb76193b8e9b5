// Stand-in for the Unity engine, which is not rebuilt: only the members that the scripts, the start
// and the tests call, and Engine, a small player loop that runs frames, timers and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			// Makes an empty object with only a Transform and "(Clone)" added to the name; Unity's
			// Instantiate copies the original's components and children.
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		internal bool live => activeSelf && (transform.parent == null || transform.parent.gameObject.live);
		internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour> ();

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children [index];
	}

	public class MonoBehaviour : Behaviour
	{
		internal int stage; // 0 new, 1 awoken, 2 started

		internal void Call (string method, params object[] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);

		public void Invoke (string methodName, float time) => Engine.Add (time, 0, () => Call (methodName));

		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.Add (time, repeatRate, () => Call (methodName));

		public void StartCoroutine (IEnumerator routine)
		{
			// Each step resumes through a timer, so a yield that is not WaitForSeconds resumes
			// within the same Frame's timer loop, where Unity waits for the next frame. It returns
			// nothing, where Unity returns a Coroutine.
			if (routine.MoveNext ())
				Engine.Add ((routine.Current as WaitForSeconds)?.seconds ?? 0, 0, () => StartCoroutine (routine));
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class BoxCollider : Behaviour {}

	public class MeshRenderer : Component { public Material material; }

	public class Material : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Behaviour { public void PlayOneShot (AudioClip clip) {} } // no sound device

	public static class AudioListener { public static bool pause; }

	public static class Time { public static float timeScale = 1; }

	public static class PlayerPrefs
	{
		static Dictionary<string, int> saved = new Dictionary<string, int> ();

		public static int GetInt (string key) => saved.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => saved [key] = value;
		public static bool HasKey (string key) => saved.ContainsKey (key);
		public static void DeleteAll () => saved.Clear ();
	}

	public struct Vector3 {}
	public struct Quaternion {}

	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		static List<Timer> timers = new List<Timer> ();
		static double now; // scaled time

		class Timer { public double due; public float every; public Action run; }

		internal static void Add (float delay, float every, Action run) => timers.Add (new Timer { due = now + delay, every = every, run = run });

		internal static void Clear ()
		{
			objects.Clear ();
			timers.Clear ();
		}

		// Awake, then Start, each once, then Update, on the scripts of active objects; then due timers.
		public static void Frame (float deltaTime)
		{
			now += (double) deltaTime * Time.timeScale;
			for (int stage = 0; stage <= 2; stage++)
				foreach (var script in objects.SelectMany (g => g.scripts).ToList ())
					if (script.stage == stage && script.gameObject.live) {
						script.stage = Math.Min (stage + 1, 2);
						script.Call (new [] { "Awake", "Start", "Update" } [stage]);
					}
			for (Timer timer; (timer = timers.Where (t => t.due <= now + 1e-4).OrderBy (t => t.due).FirstOrDefault ()) != null;) {
				if (timer.every > 0)
					timer.due += timer.every;
				else
					timers.Remove (timer);
				timer.run ();
			}
		}

		public static void Run (float seconds)
		{
			for (int i = (int) Math.Round (seconds / 0.02); i > 0; i--)
				Frame (0.02f);
		}

		// Both objects get OnCollisionEnter, unless either is inactive or has its collider off.
		public static void Touch (GameObject a, GameObject b)
		{
			if (!Solid (a) || !Solid (b))
				return;
			foreach (var script in a.scripts)
				script.Call ("OnCollisionEnter", new Collision { gameObject = b });
			foreach (var script in b.scripts)
				script.Call ("OnCollisionEnter", new Collision { gameObject = a });
		}

		static bool Solid (GameObject g) => g.live && g.GetComponent<BoxCollider> ()?.enabled != false;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }

	public class Button : Behaviour {}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		static Scene active;

		public static event Action<Scene> sceneLoaded;

		public static Scene GetActiveScene () => active;

		// Drops the loaded objects and their timers; the load ends with a frame of no length, so the
		// new scene's scripts have started.
		public static void LoadScene (string sceneName)
		{
			Engine.Clear ();
			// The scene swaps at once, inside the call; Unity's LoadScene finishes on the next
			// frame.
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke (active);
			Engine.Frame (0);
		}
	}
}
