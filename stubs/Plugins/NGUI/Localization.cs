// Stands in for NGUI's Localization: "key = value" language files from Resources, the choice kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The texts of the current language; made on demand, one for the game.</summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>The language used when none was saved.</summary>
	public string startingLanguage = "English";

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<Localization>();
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>Setting another name loads Resources/name, saves the choice as "Language" and broadcasts OnLocalize; a missing file leaves no texts.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value)
				return;
			mLanguage = value;
			mDictionary = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(value))
			{
				PlayerPrefs.DeleteKey("Language");
				return;
			}
			PlayerPrefs.SetString("Language", value);
			TextAsset asset = Resources.Load<TextAsset>(value);
			if (asset != null && asset.text != null)
				Read(asset.text);
			foreach (GameObject go in FindObjectsOfType<GameObject>())
			{
				if (go.transform.parent == null)
					go.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Awake()
	{
		if (mInstance == null)
			mInstance = this;
		if (mInstance == this)
			currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	/// <summary>The text for the key; the key itself when the language has none.</summary>
	public string Get(string key)
	{
		string value;
		return mDictionary.TryGetValue(key, out value) ? value : key;
	}

	/// <summary>Lines of "key = value", both trimmed, "\n" in a value a new line; "//" lines are comments.</summary>
	void Read(string text)
	{
		foreach (string line in text.Split('\n'))
		{
			if (line.TrimStart().StartsWith("//"))
				continue;
			int equals = line.IndexOf('=');
			if (equals <= 0)
				continue;
			string key = line.Substring(0, equals).Trim();
			if (key.Length > 0)
				mDictionary[key] = line.Substring(equals + 1).Trim().Replace("\\n", "\n");
		}
	}
}
