namespace MyLibrary
{
    /// <summary>
    /// The AdMob ad unit ids of one app store, one for each ad format.
    /// </summary>
    [System.Serializable]
    public class MyAdunit
    {
        public string banner;
        public string interstitial;
        public string rewarded;
    }
}
