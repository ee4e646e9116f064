/*
 * Finds an artist record by scanning the database's artists array. It returns the first match, or
 * null after a warning.
 */
using UnityEngine;
using SimpleJSON;

public class ArtistController
{
	public static JSONNode Find(string id)
	{
		Debug.Log ("Artist: finding artist with id '" + id + "'...");

		JSONArray artist_array = AppManager.db.artists;
		foreach ( JSONNode artist in artist_array)
		{
			var artist_id = (string)artist["id"];
			if (artist_id == id)
			{
				Debug.Log ("Artist: found ('" + artist_id + "')! (search aborted)");
				return artist;
			}
		}
		Debug.LogWarning ("Artist: not found.");
		return null;
	}
}
