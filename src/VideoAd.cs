// Stands in for a video ad of an ad network SDK; no such SDK is in this build.

/// <summary>
/// A video ad; nothing plays one.
/// </summary>
public class VideoAd
{
}
