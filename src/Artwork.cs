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
	
	/// <summary>
	/// Has an empty body; the current artwork id is left unchanged.
	/// </summary>
	public static void SetCurrentIdToDefault ()
	{
	}
}
