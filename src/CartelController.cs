using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class CartelController : MonoBehaviour
{
	private JSONNode _data;
	private string _id;
	private GameObject _textObject;
	private Text _textComponent;
	private Text _sizeComponent;
	private string _artistName;

	/// <summary>
	/// The Footer found is cached in a static field that all cartels share, and it is searched
	/// again only while not yet found.
	/// </summary>
	private static GameObject _footer;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Initialize (JSONNode data, string artworkId = "unknown")
	{
		_data = data;
		_id = (string)_data["id"];

		// Debug
		name = name + " #" + _id + " (artwork '"+artworkId+"')";

		// Relies on the prefab layout: the first child's first child holds the main text, and the
		// second child's first child holds the size text.
		_textObject = transform.GetChild (0).GetChild (0).gameObject;
		_textComponent = _textObject.GetComponent<Text>();
		_sizeComponent = transform.GetChild (1).GetChild (0).gameObject.GetComponent <Text>();

		if (!_footer)
		{
			_footer = GameObject.Find ("Footer");
		}
		if (_footer)
		{
			// With worldPositionStays false the cartel keeps the prefab's local layout under the
			// footer.
			gameObject.transform.SetParent (_footer.transform, false);
		}

		if (_data != null)
		{
			string artist_id = (string)_data["artist_id"];
			_artistName = (string)ArtistController.Find(artist_id)["name"];
		}
	}
	
	public void Die ()
	{
		Debug.Log ("Cartel '"+_id+"': about to die...");
		Hide ();
		Destroy (gameObject);
	}

	public void Show (string text = "")
	{
		gameObject.SetActive (true);
		
		// An empty argument means the text is built from this cartel's own record; any other
		// string is shown as it is.
		if (text == string.Empty)
		{
			UpdateText(BuildCartelText(_data));
		}
		else
		{
			UpdateText(text);
		}
	}

	public static string BuildAllCartelsText ()
	{
		var text = string.Empty;

		foreach (JSONNode cartel in AppManager.db.cartels)
		{
			// Each cartel is built in full and followed by a blank line, so the result ends with
			// two newlines.
			text += BuildCartelText(cartel, true) + "\n\n";
		}
		return text;
	}

	/// <summary>
	/// Example: artist Name, part1 "La", part2 empty, part3 "Nuit" and year 1890 give
	/// "&lt;b&gt;Name&lt;/b&gt;, &lt;i&gt;La&lt;/i&gt; &lt;i&gt;Nuit&lt;/i&gt;, 1890".
	/// </summary>
	public static string BuildCartelText (JSONNode data, bool full = false)
	{
		string text = string.Empty;
		string part = string.Empty;

		// ARTISTE
		string artist_id = (string)data["artist_id"];
		JSONNode artist = ArtistController.Find(artist_id)["name"];
		text = "<b>" + (string)artist + "</b>,";

		// TITRE : <i>Titre 1</i> Titre 2 <i>Titre 3</i> Titre 4
		part = data[ "title_part1_italic_" + CopyController.Language ].Value.Trim();
		if (part != string.Empty) {
			text += " <i>" + part + "</i>";
		}
		part = data[ "title_part2_normal_" + CopyController.Language ].Value.Trim();
		if (part != string.Empty)
		{
			text += " " + part;
		}
		part = data[ "title_part3_italic_" + CopyController.Language ].Value.Trim();
		if (part != string.Empty) {
			text += " <i>" + part + "</i>";
		}
		part = data[ "title_part4_normal_" + CopyController.Language ].Value.Trim();
		if (part != string.Empty) {
			text += " " + part;
		}

		// Année
		part = data["year"].Value.Trim();
		if (part != string.Empty) {
			text += ", " +  part;
		}

		if (full)
		{
			// Infos à la ligne: technique, dimensions, copyright
			part = data[ "technique_" + CopyController.Language ].Value.Trim();
			if (part != string.Empty)
			{
				text += "\n" + part;
			}

			// Joins the two dimension strings, so heights 60 and widths 45 give "60 x 45 cm".
			part = (string)data["cartel_height_cm"] + " x " + (string)data["cartel_width_cm"] + " cm";
			if (part != string.Empty)
			{
				text += "\n" + part;
			}

			part = data[ "copyright_" + CopyController.Language ].Value.Trim();
			if (part != string.Empty) {
				text += "\n" + part;
			}
		}
		return text;
	}
	public void Hide ()
	{
		gameObject.SetActive (false);
		EmptyText();
	}

	public void UpdateText( string text )
	{
		if (_textComponent)
		{
			_textComponent.text = text;
		}

		if (_sizeComponent)
		{
			// The size text is rewritten from the record on every call, whatever text was passed.
			_sizeComponent.text = (string)_data ["cartel_height_cm"] + " x " + (string)_data ["cartel_width_cm"] + " cm";
		}
	}

	public void EmptyText ()
	{
		if (_textComponent)
		{
			// Only the main text is blanked; the size text keeps its last value.
			_textComponent.text = " ";
		}
	}

	/// <summary>
	/// Linear scan that returns the first cartel whose id matches, or null after a warning.
	/// </summary>
	public static JSONNode Find(string id)
	{
		Debug.Log ("Cartel: finding cartel with id '" + id + "'...");
		
		JSONArray cartel_array = AppManager.db.cartels;
		foreach ( JSONNode cartel in cartel_array)
		{
			var cartel_id = (string)cartel["id"];
			if (cartel_id == id)
			{
				Debug.Log ("Cartel: found ('" + cartel_id + "')! (search aborted)");
				return cartel;
			}
		}
		Debug.LogWarning ("Cartel: not found.");
		return null;
	}
}
