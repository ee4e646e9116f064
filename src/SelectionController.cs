using UnityEngine;
using SimpleJSON;

/// <summary>
/// One selection shown on a found marker: it shows one of its artworks at a time.
/// </summary>
public class SelectionController : MonoBehaviour
{
	private JSONNode _data;
	private float _startTime;
	private GameObject _artworkInstance = null;

	public string Id
	{
		get
		{
			return (string)_data["id"];
		}
	}

	public void Initialize (JSONNode data)
	{
		_data = data;
		// Age counts the viewing time from here.
		_startTime = Time.realtimeSinceStartup;

		// Debug
		name = name + " #" + Id;
	}

	/// <summary>
	/// Whole seconds since Initialize.
	/// </summary>
	public int Age ()
	{
		return (int)(Time.realtimeSinceStartup - _startTime);
	}

	public void SelectArtworkAt (int index)
	{
		// Only one artwork of the selection is shown at a time.
		if (_artworkInstance)
		{
			_artworkInstance.GetComponent<ArtworkController>().Die();
		}

		string artwork_id = _data["artwork_ids"][index].Value;
		Debug.Log ("Selection '" + Id + "': selecting artwork '" + artwork_id + "'");

		_artworkInstance = (GameObject)Instantiate(Resources.Load("Prefabs/Artwork", typeof(GameObject)));
		_artworkInstance.transform.SetParent(transform, false);
		// ArtworkController.Start shows it.
		_artworkInstance.GetComponent<ArtworkController>().
			Initialize(FindArtwork(artwork_id));
	}

	public void Die ()
	{
		Debug.Log ("Selection '" + Id + "': about to die...");
		// The artwork kills its label too.
		if (_artworkInstance)
		{
			_artworkInstance.GetComponent<ArtworkController>().Die();
		}
		Destroy (gameObject);
	}

	static JSONNode FindArtwork (string id)
	{
		foreach (JSONNode artwork in AppManager.db.artworks)
		{
			if ((string)artwork["id"] == id)
			{
				return artwork;
			}
		}
		Debug.LogWarning ("Artwork: not found.");
		return null;
	}

	/// <summary>
	/// The selection of that exhibition on that marker; null when none.
	/// </summary>
	public static JSONNode FindWithExperienceIdAndJokerId (string experienceId, string jokerId)
	{
		Debug.Log ("Selection: finding selection for exhibition '" + experienceId + "' and joker '" + jokerId + "'...");

		foreach (JSONNode selection in AppManager.db.selections)
		{
			if ((string)selection["exhibition_id"] == experienceId && (string)selection["joker_id"] == jokerId)
			{
				Debug.Log ("Selection: found ('" + (string)selection["id"] + "')!");
				return selection;
			}
		}
		Debug.LogWarning ("Selection: not found.");
		return null;
	}
}
