/*
 * Holds one app identifier per store type, keyed by AppStoreIDType; it is empty when created.
 */
using System.Collections.Generic;

public class AppID
{
	public Dictionary<AppStoreIDType, string> ids;
	
	public AppID()
	{
		ids = new Dictionary<AppStoreIDType, string>();
	}
}
