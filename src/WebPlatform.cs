using UnityEngine;
using Utils;
using Ads;

/// <summary>
/// Web player build that must not touch the file system.
/// </summary>
public class WebPlatform : BasePlatform
{
	public WebPlatform ()
	{
		
	}

	public override void DeleteDirectory (string path, bool recreate)
	{
		// cannot do that in the web player
	}
}
