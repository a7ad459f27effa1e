/*
 * Platform with no overrides, so every BasePlatform default applies.
 */
using Utils;

public class IOSPlatform : BasePlatform
{
	public IOSPlatform ()
	{

	}
}
