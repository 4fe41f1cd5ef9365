/*
 * Chooses the ad unit set for the current store build and passes the user's GDPR consent choice to
 * the mediation adapters. setupAdunit reads the store flags from the shared ConfigController
 * config, so ConfigController must have run Awake and hold a config first. initAds only forwards
 * consent and does not pick ad units, so setupAdunit has to be called on its own. Consent state is
 * read through CUtils and mapped to one of three outcomes, each sent to the Vungle adapter and to
 * two Android adapter classes through JNI.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation.Vungle;
using UnityEngine;

namespace MyLibrary
{
    public class AdsController : MonoBehaviour
    {
        /// <summary>
        /// Ad unit set picked by setupAdunit; it keeps its default value until that method runs.
        /// </summary>
        public MyAdunit adunits;
        /// <summary>
        /// Shared handle set in Awake; a later instance's Awake overwrites it.
        /// </summary>
        public static AdsController instance;

        void Awake()
        {
            instance = this;
        }

        public void setupAdunit()
        {
            // Flags are tested in a fixed order and the first true one wins, so a config with both
            // the first and the third flag set gets the first store's units; with no flag set the
            // others set is used.
            if (ConfigController.instance.config.isAmazonApp)
            {
                adunits = ConfigController.instance.config.admob.amazon;
            }
            else
            if (ConfigController.instance.config.isPlayStore)
            {
                adunits = ConfigController.instance.config.admob.playstore;
            }
            else
            if (ConfigController.instance.config.isSamsung)
            {
                adunits = ConfigController.instance.config.admob.samsung;
            }
            else
            if (ConfigController.instance.config.isHuawei)
            {
                adunits = ConfigController.instance.config.admob.huawei;
            }
            else
            if (ConfigController.instance.config.isMi)
            {
                adunits = ConfigController.instance.config.admob.mi;
            }
            else
            if (ConfigController.instance.config.isAptiode)
            {
                adunits = ConfigController.instance.config.admob.aptiode;
            } else {
                adunits = ConfigController.instance.config.admob.others;
            }
            
        }

        void Start()
        {

        }

        public void update_network_consent()
        {
            // Three outcomes: GDPR applies with consent gives accepted and personalized, GDPR
            // applies without consent gives denied and non-personalized, and outside GDPR the
            // result matches the consent case.
            if (CUtils.IsGDPRApplicable())
            {
                if (CUtils.IsGDPRConsent())
                {
                    Vungle.UpdateConsentStatus(VungleConsent.ACCEPTED);
                    // vungle
                    Dictionary<string, string> consentExtra = new Dictionary<string, string>();
                    consentExtra.Add("gdpr_consent_available", "true");
                    consentExtra.Add("gdpr", "1");

                    // huawei admob
                    AndroidJavaObject adManagerHolder = new AndroidJavaObject("com.google.ads.mediation.huawei.customevent.adapter.HWAdManagerHolder");

                    // set ad agreement
                    adManagerHolder.CallStatic("setPersonalizedAds");
                    // mintegral
                    AndroidJavaObject mintegralConsent = new AndroidJavaObject("com.mintegral.adapter.common.MintegralPrivacySettings");
                    // These JNI calls need the Android player; the application context taken from
                    // the current activity is passed to the consent setter together with the flag.
                    AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                    mintegralConsent.CallStatic("setHasUserConsent", true, context);
                }
                else
                {
                    // Refused consent: each adapter gets the negative setting, mirroring the
                    // accepted branch call for call.
                    Vungle.UpdateConsentStatus(VungleConsent.DENIED);
                    // vungle
                    Dictionary<string, string> consentExtra = new Dictionary<string, string>();
                    consentExtra.Add("gdpr_consent_available", "false");
                    consentExtra.Add("gdpr", "1");

                    // huawei admob
                    AndroidJavaObject adManagerHolder = new AndroidJavaObject("com.google.ads.mediation.huawei.customevent.adapter.HWAdManagerHolder");

                    // set ad agreement
                    adManagerHolder.CallStatic("setNonPersolizedAds");

                    AndroidJavaObject mintegralConsent = new AndroidJavaObject("com.mintegral.adapter.common.MintegralPrivacySettings");
                    AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                    mintegralConsent.CallStatic("setHasUserConsent", false, context);
                }
            }
            else
            {
                // Outside GDPR scope consent is treated as given, matching the accepted branch.
                Vungle.UpdateConsentStatus(VungleConsent.ACCEPTED);
                // non gdpr region

                // huawei admob
                AndroidJavaObject adManagerHolder = new AndroidJavaObject("com.google.ads.mediation.huawei.customevent.adapter.HWAdManagerHolder");

                // set ad agreement
                adManagerHolder.CallStatic("setPersonalizedAds");

                AndroidJavaObject mintegralConsent = new AndroidJavaObject("com.mintegral.adapter.common.MintegralPrivacySettings");
                AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                mintegralConsent.CallStatic("setHasUserConsent", true, context);
            }

        }

        public void initAds()
        {
            // Only consent is forwarded here; adunits stays as it was unless setupAdunit has been
            // called.
            update_network_consent();
        }
    }
}
