/*
 * Shows one artwork in 3D from its database record. It draws a textured plane sized from the
 * record's centimetre dimensions, plus an optional box for the work's thickness, an optional frame
 * model and a cartel made alongside. Start calls Show, so Initialize is expected to run right
 * after instantiation. Die hides everything, kills the cartel and destroys the object. Textures
 * are cloned from resources, so Hide destroys only the clones.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class ArtworkController : MonoBehaviour
{
	private JSONNode _data;
	private string _id;

	private GameObject _plane = null;
	private Texture _texture = null;

	// flatbox
	private GameObject _flatBox = null;
	private Texture _flatboxTexture = null;

	// frame
	private GameObject _frame = null;

	private GameObject _cartelInstance = null;
	private static GameObject _cartelPrefab = null;

	// Use this for initialization
	void Start ()
	{
		Show();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public string id
	{
		get
		{
			return _id;
		}
	}

	public void Initialize (JSONNode data)
	{
		// Set
		_data = data;
		_id = (string)_data["id"];

		// Debug
		name = name + " #" + _id;

		// Show
		_plane = transform.Find ("Plane").gameObject;
		_flatBox = transform.Find ("FlatBox").gameObject;
		// The box stays hidden until Show finds both has_thickness and its side texture.
		_flatBox.SetActive(false);

		// The cartel prefab is loaded once and cached in a static field that all artworks share.
		if (!_cartelPrefab)
		{
			_cartelPrefab = (GameObject)Resources.Load("Prefabs/Cartel", typeof(GameObject));
		}
		_cartelInstance = (GameObject)Instantiate(_cartelPrefab);
		JSONNode cartel = CartelController.Find((string)_data["cartel_id"]);
		_cartelInstance.GetComponent<CartelController>().
			Initialize(cartel, _id);
	}

	public void Die()
	{
		Debug.Log ("Artwork '"+_id+"': about to die...");
		// Hide runs first so the cloned textures and the frame are destroyed along with this
		// object.
		Hide ();
		if (_cartelInstance) {
			_cartelInstance.GetComponent<CartelController> ().Die();
		}
		Destroy (gameObject);
	}
	
	public void Show() {
		// The cartel is shown with text built from its own record.
		if (_cartelInstance)
			_cartelInstance.GetComponent<CartelController>().
				Show();
		
		float file_height_cm = 0f;
		float file_width_cm = 0f;
		float thickness_cm = 0f;

		// Without data, the sizes stay 0.
		if (_data!=null)
		{
			file_height_cm = _data["file_height_cm"].AsFloat;
			file_width_cm = _data["file_width_cm"].AsFloat;
		}

		// REMARK: we prefer object scale + localrotation whenever possible
		// because it's cleaner, but careful, that is not always 
		// what is used in artworks...

		if (_flatBox!=null && _data["has_thickness"].AsBool)
		{
			thickness_cm = _data["thickness_cm"].AsFloat;
			
			// Places the box at half its thickness, so a thickness of 4 cm gives y = 2.
			_flatBox.transform.position = new Vector3( 0f, thickness_cm * 0.5f, 0f);
			// Width maps to x, thickness to y and height to z, with one unit per centimetre.
			_flatBox.transform.localScale = new Vector3( file_width_cm, thickness_cm, file_height_cm );
			
			_flatBox.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			
			string flatbox_name = _data["resource_name"].Value + "_side";

			string flatbox_path = "Artworks/" + flatbox_name;

			// A missing side texture only leaves the box hidden; the frame and the front picture
			// are still drawn.
			Texture flatboxSource = Resources.Load(flatbox_path) as Texture;
			// A missing side texture leaves the box hidden; the frame and front picture are still
			// drawn.
			if (!flatboxSource)
			{
				Debug.LogError ("FlatboxTexture '"+flatbox_path+"' is null!");
			}
			else
			{
				_flatboxTexture = (Texture)
					Instantiate(flatboxSource);

				_flatBox.renderer.material.mainTexture = _flatboxTexture;
				_flatBox.SetActive(true);
			}
		}

		if (_data!=null && _data["has_frame"].AsBool)
		{
			JSONNode frame = FrameController.Find(_data["frame_id"].Value);

			_frame = (GameObject)Instantiate (Resources.Load("Frames/" + (string)frame["resource_name"], typeof(GameObject)));
			// With worldPositionStays false the frame keeps its local values under this artwork.
			// The position below is then set in world space.
			_frame.transform.SetParent(gameObject.transform, false);

			_frame.transform.position = new Vector3 (0f, 0f, 0f);
			_frame.transform.localScale = new Vector3 (100f, 100f, 100f);

			_frame.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);

			// A marie_louise value of "black" colours the second material black. Any other value,
			// including a missing one, gives white.
			if (frame["marie_louise"].Value == "black")
			{
				_frame.renderer.materials[1].color = Color.black;
			}
			else
			{
				_frame.renderer.materials[1].color = Color.white;
			}
		}

		if (_plane) {
			_plane.renderer.enabled = true;

			string texture_name = _data["resource_name"].Value;
			Debug.Log ("texture_name: " + texture_name);
			
			// The plane sits 0.1 above the box top. For a work without thickness, y is 0.1.
			_plane.transform.position = new Vector3 (0f, thickness_cm + 0.1f, 0f);
			// Scales by a tenth of the centimetre size: a work 50 wide and 70 high gives x = 5 and
			// z = 7.
			_plane.transform.localScale = new Vector3 (file_width_cm * 0.1f, 1f, file_height_cm * 0.1f);
			
			_plane.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

			string texture_path = "Artworks/" + texture_name;
			Texture textureSource = Resources.Load(texture_path) as Texture;
			// Returns with the plane enabled but given no new texture.
			if (!textureSource)
			{
				Debug.LogError ("Texture '"+texture_path+"' is null!");
				return;
			}
			_texture = (Texture) 
				Instantiate (textureSource);
			
			_plane.renderer.material.mainTexture = _texture;
		}
	}
	/// <summary>
	/// Only disables the plane, and destroys the cloned textures and the frame; the cartel is
	/// handled by Die.
	/// </summary>
	void Hide()
	{
		if (_plane)
			_plane.renderer.enabled = false;

		if (_texture)
			Destroy (_texture);

		if (_flatboxTexture)
			Destroy (_flatboxTexture);

		if (_frame)
			Destroy (_frame);
	}
}
