// Stand-in for the Unity engine, written for this project: the scene, its objects and the frame
// loop a host drives with Engine.Frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f; //Fixed length of one frame in seconds
		internal static readonly List<GameObject> objects = new List<GameObject>(); //Objects in the scene
		static bool loading; //While a scene loads, Awake waits until all its values are set

		//Builds a scene as Unity loads one: every object gets its values first, then Awake runs on each
		public static void LoadScene(System.Action build)
		{
			loading = true;
			build();
			loading = false;
			foreach(MonoBehaviour script in Scripts())
			{
				script.Call("Awake");
			}
		}

		//Runs one frame: Start for new scripts, FixedUpdate, the physics step, Update, then releases presses
		public static void Frame()
		{
			Time.time += step;
			Time.deltaTime = step;
			foreach(MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			Call("FixedUpdate");
			Physics.Step();
			Call("Update");
			Input.Release();
		}

		//Empties the scene and restarts the clock
		public static void Clear()
		{
			objects.Clear();
			Time.time = 0;
		}

		internal static void Awake(MonoBehaviour script)
		{
			if(!loading)
			{
				script.Call("Awake");
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(string message)
		{
			foreach(MonoBehaviour script in Scripts().Where(s => s.gameObject.inScene))
			{
				script.Call(message);
			}
		}
	}

	public class Object
	{
		public string name;

		//The object leaves the scene: no more frames, not found by tag
		public static void Destroy(Object obj)
		{
			Engine.objects.Remove(obj as GameObject ?? ((Component)obj).gameObject);
		}

		//The stand-in has one scene only, so nothing is ever unloaded
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool inScene => Engine.objects.Contains(this);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour script)
			{
				Engine.Awake(script);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}

		//Sends a message to every script on this object, as Unity does by name
		internal void Send(string message, object value = null)
		{
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				script.Call(message, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started; //Start has run

		//Finds the message by name, private ones too, and calls it if the script has it
		internal void Call(string message, object value = null)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		//Moves in the object's own axes
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		//Turns a point in the object's own axes into a world position
		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}
	}
}
