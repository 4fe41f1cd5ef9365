using UnityEngine;

namespace MyLibrary
{
    /// <summary>
    /// The player's answers kept in PlayerPrefs, and the store and feedback pages. The GDPR keys
    /// are stored by the consent screen, 1 for yes.
    /// </summary>
    public static class CUtils
    {
        public const string KeyGDPRApplicable = "gdpr_applicable";
        public const string KeyGDPRConsent = "gdpr_consent";
        public const string KeyGameRated = "game_rated";
        public const string KeyAgreedTOS = "agreed_tos";
        public const string KeyRatePromptCount = "rate_prompt_count";

        /// <summary>
        /// How often the rate prompt is shown at most: every completion from 1 through 8, then
        /// at 16, 24 and 32.
        /// </summary>
        public const int MaxRatePrompts = 11;

        public static bool IsGDPRApplicable()
        {
            return PlayerPrefs.GetInt(KeyGDPRApplicable) == 1;
        }

        public static bool IsGDPRConsent()
        {
            return PlayerPrefs.GetInt(KeyGDPRConsent) == 1;
        }

        public static bool IsGameRated()
        {
            return PlayerPrefs.GetInt(KeyGameRated) == 1;
        }

        public static void SetRateGame()
        {
            PlayerPrefs.SetInt(KeyGameRated, 1);
        }

        public static void SetAgreedTOS()
        {
            PlayerPrefs.SetInt(KeyAgreedTOS, 1);
        }

        public static void addRatePromptCount()
        {
            PlayerPrefs.SetInt(KeyRatePromptCount, PlayerPrefs.GetInt(KeyRatePromptCount) + 1);
        }

        public static bool IsPromptRateMax()
        {
            return PlayerPrefs.GetInt(KeyRatePromptCount) >= MaxRatePrompts;
        }

        /// <summary>
        /// Opens the store page of this app.
        /// </summary>
        public static void OpenStore()
        {
            OpenStore(Application.identifier);
        }

        public static void OpenStore(string packageName)
        {
            Application.OpenURL("market://details?id=" + packageName);
        }

        public static void SendFeedback()
        {
            Application.OpenURL("mailto:feedback@selsavex.com?subject=Feedback%20" + Application.identifier);
        }
    }
}
