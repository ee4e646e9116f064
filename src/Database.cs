using UnityEngine;
using SimpleJSON;
using System.IO;
using System;

/// <summary>
/// Gestion "métier" du json de la base de données.
/// Chargement du fichier (ou de son peuplement depuis un web service) et
/// surtout de son parsing en un JSONNode (ka version objet du json)
/// </summary>

public class Database
{
	private JSONNode _json_node;
	private string _json_text;

	public Database()
	{
	}

	public void LoadFromFile(string jsonPath) {

		Debug.Log ("Database: loading from path: " + jsonPath);

		// Guards only this instance; a new Database always loads again.
		if (_json_node != null)
		{
			Debug.LogWarning ("In-memory database is not null. Database file will not be (re-)loaded");
			return;
		}
		// Keeps the text defined if a load path fails.
		_json_text = string.Empty; //VALEUR PAR DEFAUT DE UNITYYYYY!!!

		// if path is from HTTP, use Unity's WWW to load
		if (jsonPath.Contains("://"))
		{
			try {
				WWW www = new WWW(jsonPath);
				// Busy-waits on the main thread, blocking the frame and logging every turn until
				// the download ends.
				while(!www.isDone) {
					Debug.Log ("Loading database at path: " + jsonPath);
				}
				if (!string.IsNullOrEmpty(www.error))
					throw new Exception(www.error);
				_json_text = www.text;
			}
			catch(Exception readEx)
			{
				throw new InvalidOperationException("Database: unable to stream from url",
				                                    readEx);
			}
		}
		else
		{
			try
			{
				_json_text = File.ReadAllText(jsonPath);  // peut jeter une UnauthorizedAccessException ou autre
			}
			catch(Exception readEx)
			{
				throw new InvalidOperationException("Database: unable to read from path",
				                                    readEx); 
			}
		}

		try {
			// Parse failures are wrapped so callers see a single exception type for load problems.
			_json_node = JSON.Parse(_json_text);  // peut jeter une NullReferenceException
		}
		catch(Exception parseEx)
		{
			throw new InvalidOperationException("Database: unable to parse data",
			                                    parseEx);
		}
		Debug.Log ("Database: successfully loaded");
	}
	
	/// <summary>
	/// Each accessor casts the parsed node; a missing section yields an unusable array.
	/// </summary>
	public JSONArray exhibitions {
		get {
			return
				(JSONArray)_json_node["exhibitions"];
		}
	}
	
	public JSONArray selections {
		get {
			return
				(JSONArray)_json_node["selections"];
		}
	}
	
	public JSONArray artworks{
		get {
			return
				(JSONArray)_json_node["artworks"];
		}
	}

	public JSONArray jokers{
		get {
			return
				(JSONArray)_json_node["jokers"];
		}
	}

	public JSONArray artists {
		get {
			return
				(JSONArray)_json_node["artists"];
		}
	}

	public JSONArray cartels {
		get {
			return
				(JSONArray)_json_node["cartels"];
		}
	}

	public JSONArray frames {
		get {
			return
				(JSONArray)_json_node["frames"];
		}
	}

	public JSONArray copies {
		get {
			return
				(JSONArray)_json_node["copies"];
		}
	}
}
