[global::System.Serializable]
public partial class Globals : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Static, so every script shares one copy regardless of how many Globals instances exist.
    /// </summary>
    public static int OnFloor;
    public static int Lane;
    public static int CarOnPlatform;
    public static int CarSelected;
    public static int Crashed;
    public static int Water;
    public static int LevelCoins;
    public static int EndTime;
    public static int AdCounter;
    public static int GPSloggedOn;
    public static string AdWatched;
    /// <summary>
    /// Runs once before first use; fields not set here, such as Crashed and LevelCoins, stay 0.
    /// </summary>
    static Globals() {
        OnFloor = 1;
        Lane = 3;
        CarOnPlatform = 1;
        CarSelected = 1;
        AdWatched = "No";
    }
}
