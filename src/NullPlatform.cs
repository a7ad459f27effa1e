/// <summary>
/// Platform that overrides nothing and relies on every BasePlatform default.
/// </summary>
public class NullPlatform : BasePlatform
{
	public NullPlatform ()
	{

	}
}
