// Stand-in for the Unity engine's UI, events and scene modules, not the engine: only what src/,
// example/ and tests/ call.
namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		UnityAction<T0> listeners;

		public void AddListener(UnityAction<T0> call)
		{
			listeners += call;
		}

		public void Invoke(T0 arg0)
		{
			listeners?.Invoke(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		float current;
		public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

		/// <summary>Raises onValueChanged when the value changes.</summary>
		public float value
		{
			get { return current; }
			set
			{
				if (value != current)
				{
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
