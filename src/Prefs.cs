using UnityEngine;

/// <summary>
/// The player's settings and flags, kept in PlayerPrefs; a bool is stored as 1 or 0.
/// </summary>
public static class Prefs
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	/// <summary>
	/// Stores a bool, int, float or string and saves at once.
	/// </summary>
	public static void SetValue(string key, object value)
	{
		if(value is bool)
		{
			PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
		}
		else if(value is int)
		{
			PlayerPrefs.SetInt(key, (int)value);
		}
		else if(value is float)
		{
			PlayerPrefs.SetFloat(key, (float)value);
		}
		else
		{
			PlayerPrefs.SetString(key, value.ToString());
		}
		PlayerPrefs.Save();
	}
}
