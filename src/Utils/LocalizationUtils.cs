using System.Linq;
using System.Collections.Generic;

namespace Utils
{
	public class LocalizationUtils
	{
		private static UIFont[] _fonts;
		private static LocalizationDescription[] _localizationDescriptions;
		
		private static Dictionary<string, string> replacements = new Dictionary<string, string>();
		public static void SetReplacementText(string replace, string with)
		{
			replacements[replace] = with;
		}

		/// <summary>
		/// Replaces %token% with values set through SetReplacementText; an empty or null id gives
		/// an empty string, and an escaped \% never starts or ends a token.
		/// </summary>
		public static string Get(string textId)
		{
			if(string.IsNullOrEmpty(textId))
				return string.Empty;

			string result = Localization.instance.Get(textId);
			string sub = string.Empty;
			int next = 0;

			// find all replaced tokens
			while(true)
			{
				int delimStart = LocalizationUtils.IndexOfReplaceToken(result, next);
				// -1 from a failed search is below next, so this also ends the loop.
				if(delimStart >= next) // delimStart is -1 if not found
				{
					int delimEnd = LocalizationUtils.IndexOfReplaceToken(result, delimStart + 1);
					if(delimEnd > delimStart)
					{
						var token = result.Substring(delimStart + 1, delimEnd - delimStart - 1);
						string replacement;
						// Scanning stops at the first unknown token, so later known tokens in the
						// same text stay unreplaced.
						if(replacements.TryGetValue(token, out replacement))
						{
							// found a complete token delimited by % %
							// append everything since last section
							sub += result.Substring(next, delimStart - next);
							// and append the token value
							sub += replacement;
							// next will start after this token
							next = delimEnd + 1;
							// keep searching for more tokens
							continue;
						}
					}
				}

				// could not find a replacement token = it doesn't exist or theres a missing magic symbol
				break;
			};
			
			// if we found no token
			if(next == 0)
				return result;

			// append the rest of the string to the end
			// we should have replaced any tokens with actual values
			sub += result.Substring(next);

			return sub;
		}

		/// <summary>
		/// Returns the index of the next unescaped '%' at or after fromIndex, or -1; a '%' at index
		/// 0 can never count as escaped.
		/// </summary>
		private static int IndexOfReplaceToken(string text, int fromIndex)
		{
			while(true)
			{
				// find the coming '%' from our current index
				int token = text.IndexOf('%', fromIndex);
				
				// if we found a '%' + it isnt escaped,
				if(token > 0 && text[token-1] == '\\')
				{
					// skip the escape sequence with the next iteration and keep searching
					fromIndex = token + 1;
					continue;
				}

				// return where we found a successful replace token
				return token;
			}
		}
		
		/// <summary>
		/// Cached on first access; later changes to the controller's font list are not seen.
		/// </summary>
		public static UIFont[] fonts
		{
			get
			{
				if(_fonts == null)
				{
					_fonts = MainController.instance.fonts;
				}
				return _fonts;
			}
		}
		
		public static LocalizationDescription[] localizationDescriptions
		{
			get
			{
				if(_localizationDescriptions == null)
				{
					var descList = DescriptionDatabase.FindDescriptions<LocalizationDescription>();
					_localizationDescriptions = descList.ToArray();
				}
				return _localizationDescriptions;
			}
		}
		
		public static LocalizationDescription GetLocalizationDescription(string langId)
		{
			foreach(var desc in localizationDescriptions)
			{
				if(desc.langId == langId)
				{
					return desc;
				}
			}
			return null;
		}
		
		public static UIFont FindFont(string name)
		{
			foreach(var font in fonts)
			{
				if(font.name == name)
				{
					return font;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Fonts are swapped before the language changes, so labels that refresh on the switch
		/// already see the new fonts.
		/// </summary>
		public static void SetCurrentLanguage(string langId)
		{
			ReplaceFonts(langId);
			Localization.instance.currentLanguage = langId;
		}
		
		/// <summary>
		/// Every font ends with a replacement set for this language or cleared, so swaps from a
		/// previous language never linger; a missing target font clears the replacement.
		/// </summary>
		public static void ReplaceFonts(string langId)
		{
			List<UIFont> unreplacedList = new List<UIFont>();
			unreplacedList.AddRange(fonts);
			var desc = GetLocalizationDescription(langId);
			if(desc != null && desc.fontReplacements != null)
			{
				foreach(var replacement in desc.fontReplacements)
				{
					var oldFont = FindFont(replacement.Key);
					var newFont = FindFont(replacement.Value);
					
					if(oldFont != null)
					{
						oldFont.replacement = newFont;
						unreplacedList.Remove(oldFont);
					}
				}
			}
			
			foreach(var font in unreplacedList)
			{
				font.replacement = null;
			}
		}
		
		public static void ResetFonts()
		{
			foreach(var font in fonts)
			{
				font.replacement = null;
			}
		}
		
		/// <summary>
		/// Prefix match, case-insensitive, e.g. "en-us" matches tag "en"; the first description in
		/// database order wins.
		/// </summary>
		public static LocalizationDescription FindMatchingLocalizationDescriptionFromLangCode(string langCode)
		{
			langCode = langCode.ToLower();
			foreach(var desc in localizationDescriptions)
			{
				foreach(var tag in desc.tags)
				{
					if(langCode.StartsWith(tag.ToLower()))
					{
						return desc;
					}
				}
			}
			return null;
		}
	}
}
