using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lean.Localization
{
	/// <summary>This component sets the Text on its GameObject to a phrase formatted with the arguments it is sent.</summary>
	public class LeanLocalizedTextArgs : MonoBehaviour
	{
		/// <summary>The phrase, with {0}, {1}, ... where the arguments go</summary>
		[Tooltip("The phrase, with {0}, {1}, ... where the arguments go")]
		public string Phrase;

		private List<object> args = new List<object>();

		/// <summary>Stores the value as the argument at this index, then updates the text.</summary>
		public void SetArg(float value, int index)
		{
			while (args.Count <= index)
			{
				args.Add(null);
			}

			args[index] = value;
			GetComponent<Text>().text = string.Format(Phrase, args.ToArray());
		}
	}
}
