using UnityEngine;

public class Artwork {
	private static string _current_id;

	public static string CurrentId {
		get {
			return _current_id;
		}
		set {
			_current_id = value;
			Debug.Log ("Artwork: current is now '" + _current_id + "'");
		}
	}
	
	/// <summary>
	/// Compares against the current id, which stays null until CurrentId is set.
	/// </summary>
	private static bool isCurrentArtwork (SimpleJSON.JSONNode artwork)
	{
		return artwork["id"].Value == _current_id;
	}
	
	public static void SetCurrentIdToDefault ()
	{
		// Needs at least one artwork; the first entry becomes the default.
		CurrentId = AppManager.db.artworks[0]["id"].Value;
	}
}
