/*
 * Serves UI text by key. Initialize runs once: it picks "fr" when the system language is French
 * and "en" otherwise, then indexes the database copies by their key. It therefore needs the
 * database loaded, and a duplicate key makes Add throw. GetCopy returns the entry's field for the
 * chosen language.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class CopyController  {
	private static bool _isInitialized = false;
	private static Hashtable _dictionnary = new Hashtable();
	private static string _lang = "fr";

	public static void Initialize ()
	{
		if (!_isInitialized)
		{
			SystemLanguage sysLang = Application.systemLanguage;
			
			if (sysLang == SystemLanguage.French)
			{
				_lang = "fr";
			}
			else
			{
				_lang = "en";
			}

			JSONArray copyArray = AppManager.db.copies;
			foreach (JSONNode copy in copyArray)
			{
				_dictionnary.Add (copy["key"].Value, copy);
			}

			_isInitialized = true;
		}
	}
	
	public static string Language
	{
		get { return _lang; }
		set { _lang = value; }
	}

	public static string GetCopy(string key)
	{
		if (!_isInitialized) {
			Initialize();
		}
		
		return GetCopy (key, _lang);
	}

	public static string GetCopy (string key, string lang)
	{
		JSONNode copy = (JSONNode)_dictionnary[key];
		return copy[lang].Value;
	}
}
