/// <summary>
/// Holds the application version string as one shared, read-only value.
/// </summary>
public static class GameVersion {
    public static readonly string APP_VERSION = "2.1.2";
}
