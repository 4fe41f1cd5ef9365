namespace MyLibrary
{
    /// <summary>
    /// The game's settings from the inspector: which app store this build is for, and the ad
    /// units of each store.
    /// </summary>
    [System.Serializable]
    public class GameConfig
    {
        public bool isAmazonApp;
        public bool isPlayStore;
        public bool isSamsung;
        public bool isHuawei;
        public bool isMi;
        public bool isAptiode;
        public AdmobConfig admob;
    }

    /// <summary>
    /// The AdMob ad units of each app store; others is used when no store flag is set.
    /// </summary>
    [System.Serializable]
    public class AdmobConfig
    {
        public MyAdunit amazon;
        public MyAdunit playstore;
        public MyAdunit samsung;
        public MyAdunit huawei;
        public MyAdunit mi;
        public MyAdunit aptiode;
        public MyAdunit others;
    }
}
