// A plain stand-in for the Unity engine, which can't be had here: only the members that src/
// calls, plus what the host (example/Host.cs) needs to build a screen and run frames. There is
// no renderer, physics, sound device or scene file: the host builds each screen's objects and
// hands on the player's contacts, and PlayerPrefs live in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The open screen and its frames, driven by the host.
	static class Engine {
		public static Action<int> BuildScreen;
		public static int screen;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Coroutine> coroutines = new List<Coroutine>();
		public static List<KeyCode> held = new List<KeyCode>();

		public static void Load(int index){
			objects.Clear();
			coroutines.Clear();
			screen = index;
			BuildScreen(index);
			Send("Awake");
			Send("Start");
		}

		public static void Frame(float seconds){
			Time.deltaTime = seconds * Time.timeScale;
			Send("Update");
			foreach(Coroutine c in coroutines.ToArray()){
				if((c.wait -= Time.deltaTime) <= 0 && !c.Next()){
					coroutines.Remove(c);
				}
			}
		}

		// Messages go to the enabled scripts of active objects.
		static void Send(string message){
			foreach(GameObject o in objects.Where(o => o.activeInHierarchy).ToArray()){
				foreach(MonoBehaviour s in o.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray()){
					s.Call(message, null);
				}
			}
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			// Only the flag changes. Unlike Unity, activating or deactivating calls no Awake,
			// OnEnable or OnDisable on the object's scripts.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			// Unlike Unity, adding a script to an active object does not call its Awake here.
			// Scripts get Awake and Start only when Engine.Load builds a screen.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// This object and its children, active ones only.
		public T[] GetComponentsInChildren<T>() where T : Component {
			if(!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value){
			foreach(MonoBehaviour s in components.OfType<MonoBehaviour>().ToArray()){
				s.Call(methodName, value);
			}
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(string methodName){
			Coroutine c = new Coroutine((IEnumerator)Call(methodName, null));
			if(c.Next()) Engine.coroutines.Add(c);
			return c;
		}

		// Messages and buttons are methods found by name, private or public.
		internal object Call(string methodName, object value){
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return null;
			return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Coroutine {
		IEnumerator routine;
		internal double wait;

		internal Coroutine(IEnumerator routine){
			this.routine = routine;
		}

		// Runs up to the next yield; a WaitForSeconds then waits that much scaled time.
		internal bool Next(){
			if(!routine.MoveNext()) return false;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			wait = w == null ? 0 : w.seconds;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, the old parent keeps this transform among its children. A null parent
			// throws here instead of detaching it.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform GetChild(int index){
			return children[index];
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			bools[name] = value;
		}

		public bool GetBool(string name){
			return bools.ContainsKey(name) && bools[name];
		}
	}

	// Blank: there is no sound device.
	public class AudioClip {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		/// <summary>
		/// Empty: unlike Unity, nothing is played.
		/// </summary>
		public void PlayOneShot(AudioClip clip){
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values last only as long as the process, unlike Unity, which keeps them across runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key){
			return ints.ContainsKey(key) ? ints[key] : 0;
		}

		public static void SetInt(string key, int value){
			ints[key] = value;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Application {
		public static void LoadLevel(int index){
			Engine.Load(index);
		}

		public static void Quit(){
			Engine.quit = true;
		}

		// There is no renderer: the file is a blank 1x1 placeholder PNG.
		public static void CaptureScreenshot(string filename, int superSize){
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
			Debug.Log("CaptureScreenshot " + filename + " " + superSize);
		}
	}

	public static class Mathf {
		public static int CeilToInt(float f){
			return (int)Math.Ceiling(f);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Only C is defined, so parsing any other key name fails here. Unity has a full key list.
	/// </summary>
	public enum KeyCode { C }

	public static class Input {
		public static bool GetKey(KeyCode key){
			return Engine.held.Contains(key);
		}
	}

	public class HideInInspector : Attribute {
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
	}
}
