using UnityEngine;

namespace Utils
{
	public class PrefUtils
	{
		/// <summary>
		/// The saved choice of a group of radio options, kept apart from a bool of the same name;
		/// the default when none was chosen.
		/// </summary>
		public static string GetGroupOption(string group, string defaultOption)
		{
			return PlayerPrefs.GetString("group." + group, defaultOption);
		}
	}
}
