// Stands in for the Tapjoy offer wall: no offer wall here.
/// <summary>The offer wall; unsupported in the stand-in.</summary>
public static class Tapjoy
{
	public static bool IsSupported()
	{
		return false;
	}

	/// <summary>There is no offer wall to show.</summary>
	public static void ShowOffers()
	{
	}
}
