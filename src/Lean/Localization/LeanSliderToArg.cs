using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Lean.Localization
{
	/// <summary>This component allows you to send a slider value value as an argument to a LeanLocalizedTextArgs component.</summary>
	public class LeanSliderToArg : MonoBehaviour
	{
        /// <summary>The slider we're getting values from</summary>
        [Tooltip("The slider we're getting values from")]
        public Slider Slider;

        /// <summary>The LeanLocalizedTextArgs we will send arguments to</summary>
        [Tooltip("The LeanLocalizedTextArgs we will send arguments to")]
        public LeanLocalizedTextArgs LocalizedTextArgs;

        /// <summary>
        /// Called by the slider's change event; sends the new value as argument 0 of the localized
        /// text.
        /// </summary>
        public void OnValueChanged(float value)
        {
            if (LocalizedTextArgs != null)
            {
                LocalizedTextArgs.SetArg(value, 0);
            }
        }

        /// <summary>
        /// Sends the starting slider value so the text is right before the slider first changes.
        /// Both references must be set, or nothing is sent.
        /// </summary>
        protected virtual void Awake()
        {
            if (Slider != null && LocalizedTextArgs != null)
            {
                LocalizedTextArgs.SetArg(Slider.value, 0);
            }
        }	
	}
}
