// A plain stand-in for the Unity engine: objects, components and the frame loop that Unity runs
// for the scripts in src/. No rendering; see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Here a component is removed from its object at once, while Unity delays every Destroy
		/// until after the current Update loop; a game object is only flagged and is dropped at the
		/// end of Engine.Frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) gameObject.destroyed = true;
			else if (obj is Component component) component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		/// <summary>
		/// Any tag is accepted here and an unknown one gives null, unlike Unity, which throws for a
		/// tag not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// How the host delivers a physics message: that method of each script, private too.
		public void SendMessage(string methodName, object value)
		{
			// A script without the named method is skipped silently here, while Unity's
			// SendMessage by default reports an error when no component receives the message.
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName) => Engine.Run(this, methodName, (IEnumerator)Call(methodName, null));
		public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		public void Invoke(string methodName, float time) => Engine.Run(this, "", Later(methodName, time));

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName, null);
		}

		internal object Call(string methodName, object value)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var args = method?.GetParameters().Length > 0 ? new[] { value } : null;
			return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The host's side: what a scene and Unity's loop would do.
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double resumeAt; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static double time;

		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			var routine = new Routine { owner = owner, name = name, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext()) routines.Remove(routine);
			else routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		static bool Runs(MonoBehaviour script) =>
			script.enabled && script.gameObject.activeSelf && !script.gameObject.destroyed && script.gameObject.components.Contains(script);

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			Input.NextFrame();
			var waiting = routines.ToList();
			var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts.Where(s => Runs(s) && !s.started))
			{
				script.started = true;
				script.Call("Start", null);
			}
			foreach (var script in scripts.Where(Runs)) script.Call("Update", null);
			foreach (var routine in waiting.Where(r => routines.Contains(r) && time >= r.resumeAt))
			{
				if (routine.owner.gameObject.destroyed) routines.Remove(routine);
				else Resume(routine);
			}
			foreach (var wheel in objects.SelectMany(o => o.components).OfType<WheelCollider>()) wheel.Step(deltaTime);
			objects.RemoveAll(o => o.destroyed);
		}

		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			time = 0;
			Input.Clear();
			PlayerPrefs.values.Clear();
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.loadedLevelName = "";
			Handheld.vibrations = 0;
		}
	}
}
