// Stand-in for the Vungle adapter of the Google Mobile Ads mediation, not the ad network: it
// prints the consent status it is given.
using System;

namespace GoogleMobileAds.Api.Mediation.Vungle
{
	public enum VungleConsent
	{
		ACCEPTED,
		DENIED
	}

	public static class Vungle
	{
		public static void UpdateConsentStatus(VungleConsent consentStatus)
		{
			Console.WriteLine("Vungle consent " + consentStatus);
		}
	}
}
