// Stand-in for the Unity engine, not the engine: only the members that src/, example/ and tests/
// call. It keeps the engine's clock for coroutines, and prints to standard output, one line each,
// what would leave the app: URLs opened, quitting and calls over the Android bridge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the named method, public or not, on each component of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components)
			{
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		static float time;
		static readonly List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

		public void StartCoroutine(IEnumerator routine)
		{
			Resume(routine);
		}

		static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
			}
		}

		/// <summary>
		/// The stand-in's own, not the engine's: runs the engine's frames for the given seconds,
		/// resuming each coroutine whose wait has passed, earliest first.
		/// </summary>
		public static void RunFrames(float seconds)
		{
			float end = time + seconds;
			(float at, IEnumerator routine) next;
			while ((next = waiting.Where(w => w.at <= end).OrderBy(w => w.at).FirstOrDefault()).routine != null)
			{
				waiting.Remove(next);
				time = next.at;
				Resume(next.routine);
			}
			time = end;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Parent and children; enumerating a transform gives its children in sibling order.</summary>
	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public void SetAsLastSibling()
		{
			SetParent(parent);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public static class Application
	{
		/// <summary>The app's package id, as the engine's player settings would give it.</summary>
		public static string identifier { get { return "com.example.game"; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
		}
	}

	/// <summary>The device's stored preferences, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>The int form: maxExclusive itself is never returned.</summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}
	}

	/// <summary>A Java object reached over the Android bridge; each call is printed and answers an object named after it.</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Bridge(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)(object)Bridge(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)Bridge(fieldName, null);
		}

		AndroidJavaObject Bridge(string member, object[] args)
		{
			string call = className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")");
			Console.WriteLine("Android " + call);
			return new AndroidJavaObject(call);
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
