using UnityEngine;

namespace Lean.Localization
{
	/// <summary>This class stores information about a single culture.</summary>
	[System.Serializable]
	public class LeanCulture
	{
		/// <summary>The language ID of this culture. E.g. EN, EN-US, DE, DE-DE.</summary>
		public string Language;

		/// <summary>The final language ID used by translation grabbing.</summary>
		public string Alias;
	}
}
