/*
 * Empty PropertyAttribute subclass that carries no data beyond its type.
 */
using UnityEngine;

namespace Lean.Localization
{
	public class LeanLanguageNameAttribute : PropertyAttribute
	{
	}
}
