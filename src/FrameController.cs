/*
 * Finds a frame record in the loaded database by id, logging each search.
 */
using UnityEngine;
using SimpleJSON;

public class FrameController
{
	/// <summary>
	/// Linear search by id; returns null when absent.
	/// </summary>
	public static JSONNode Find(string id)
	{
		Debug.Log ("Frame: finding frame with id '" + id + "'...");

		JSONArray frame_array = AppManager.db.frames;
		foreach ( JSONNode frame in frame_array)
		{
			// Missing ids read as empty; with duplicate ids the first frame wins.
			var frame_id = (string)frame["id"];
			if (frame_id == id)
			{
				Debug.Log ("Frame: found ('" + frame_id + "')! (search aborted)");
				return frame;
			}
		}
		Debug.LogWarning ("Frame: not found.");
		return null;
	}
}
