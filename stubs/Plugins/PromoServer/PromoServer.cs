// Stands in for the promo-code server: it answers claims from a code table that a test fills; a test registers Claim for the game's claim URL through EngineHost.RegisterServer.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The promo-code server. A claim posts the code and a nonce; a code in the table is answered
/// "nonce,itemId", any other "0".
/// </summary>
public static class PromoServer
{
	/// <summary>Each code and the id of the item it gives; tests fill it.</summary>
	public static Dictionary<string, int> codes = new Dictionary<string, int>();

	public static void Reset()
	{
		codes.Clear();
	}

	/// <summary>Answers a claim request.</summary>
	public static string Claim(string url, WWWForm form)
	{
		int itemId;
		if (form == null || !form.fields.ContainsKey("code") || !codes.TryGetValue(form.fields["code"], out itemId))
			return "0";
		return form.fields["nonce"] + "," + itemId;
	}
}
