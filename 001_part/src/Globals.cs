[global::System.Serializable]
public partial class Globals : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Static constructor runs once per domain, before first Globals member use.
    /// </summary>
    static Globals() {
        OnFloor = 1;
        Lane = 3;
        CarOnPlatform = 1;
        CarSelected = 1;
        // Stored as the string "No", not a bool.
        AdWatched = "No";
    }
}
