/*
 * Holds the current exhibition id statically and logs each change. The default is the first
 * exhibition's id.
 */
using UnityEngine;

public class Exhibition {
	private static string _current_id = string.Empty;
	
	public static string CurrentId {
		get {
			return _current_id;
		}
		set {
			_current_id = value;
			Debug.Log ("Exhibition: current is now '" + _current_id + "'");
		}
	}
	
	public static void SetCurrentIdToDefault ()
	{
		CurrentId = AppManager.db.exhibitions[0]["id"].Value;
	} 
}
