/*
 * Loads a CSV named "strings" from Resources into a table keyed by the Keys column. Each entry
 * maps column names, meaning language names, to trimmed text. GetString loads the table on first
 * use and falls back to the English column when the current language has no entry. An unknown key
 * returns "####".
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class LocalizationManager
{
	private const string KEY = "Keys";
	private static TextAsset strings;

	public static bool is_ready = false;

	public static Dictionary<string, Dictionary<string, string>> languages;
	
	public static void Init ()
	{
		strings = Resources.Load("strings") as TextAsset;

		List<Dictionary<string, object>> list = (strings == null) 
			? new List<Dictionary<string, object>>() : CSVReader.Read(strings);
		
		languages = new Dictionary<string, Dictionary<string, string>>();

		for (int i = 0; i < list.Count; i++)
		{
			string key = list[i][KEY].ToString().Trim();
			// Skips blank rows and rows whose key is wrapped in square brackets, such as "[Main
			// Screen]".
			if ( (key.Length == 0) || (key[0] == '[' && key[key.Length - 1] == ']') ) continue;
			Dictionary<string, string> pair = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> item in list[i])
			{
				if (!item.Key.Equals(KEY))
				{
					pair.Add(item.Key.Trim(), item.Value.ToString().Trim());
				}
			}
			// Dictionary.Add throws if two rows share the same key.
			languages.Add(list[i][KEY].ToString(), pair);
		}

		is_ready = true;
	}
	
	public static string GetString (string key)
	{
		if(!is_ready)
		{
			Init();
		}

		if (languages.ContainsKey(key))
		if (languages[key].ContainsKey(Languages.GetLanguageName())) {
			return languages[key][Languages.GetLanguageName()];
		}else {
			Debug.Log("WARNING: Does not exist '" + Languages.GetLanguageName() + "' string for key '" + key + "'.");
			return languages[key]["English"];
		}
		else
		{
			Debug.Log("WARNING: Does not exist key '" + key + "'.");
			return "####";
		}
	}
}
