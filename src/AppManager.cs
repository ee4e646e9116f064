/*
 * Keeps one AppManager object alive across scenes. It holds the parsed database in static state
 * and moves between the Home and Info scenes. FindOrCreate finds the object by name or creates it
 * from the prefab. Awake then keeps it across loads, loads the database and fills the copy table,
 * which reads from that database.
 */
using UnityEngine;
using SimpleJSON;
using System.IO;

public class AppManager : MonoBehaviour
{
	private static Database _db = null;
	private static bool _isHomeScenePlayedOnce = false;

	public static bool IsHomeScenePlayedOnce ()
	{
		return _isHomeScenePlayedOnce;
	}

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(transform.gameObject);
		// Instantiated prefabs get a "(Clone)" suffix, so renaming lets GameObject.Find in
		// FindOrCreate find this object.
		gameObject.name = "AppManager";
		
		AppManager.LoadDatabase();

		CopyController.Initialize ();
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void GotoHome ()
	{
		// Records that Home has been reached at least once, for IsHomeScenePlayedOnce.
		_isHomeScenePlayedOnce = true;
		Application.LoadLevel("Home");
	}

	public void GotoInfo ()
	{
		Application.LoadLevel("Info");
	}
	
	public static void LoadDatabase()
	{
		string json_path = Path.Combine(
				Application.streamingAssetsPath,
				"database.json");
		_db = new Database();
		_db.LoadFromFile(json_path);

		Exhibition.SetCurrentIdToDefault();
	}
	
	public static GameObject FindOrCreate ()
	{
		GameObject app_manager = GameObject.Find ("AppManager");
		
		if (!app_manager) {
			app_manager = (GameObject)Instantiate(
				Resources.Load("Prefabs/AppManager", typeof(GameObject))
				);
			
		}
		
		return app_manager;
	}

	public static Database db
	{
		get
		{
			return _db;
		}
	}
}
