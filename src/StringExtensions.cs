/// <summary>
/// Localisation of a text key, callable on the key.
/// </summary>
public static class StringExtensions
{
	public static string Get(this string key)
	{
		return Utils.LocalizationUtils.Get(key);
	}
}
