/*
 * Runs the AR scene. When a joker is found, it hides the prompt cartel and spawns a selection
 * object for the current exhibition and that joker. When the joker is lost, it shows the prompt
 * again, sends the selection's age to Google Analytics as a timing hit and destroys the selection.
 * Live selections are kept in a hashtable keyed by joker id, which links each lost event to the
 * object its found event created.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class ARViewController : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;

	public GameObject promptCartel;
	private GameObject _selectionPrefab;
	private Hashtable _selectionInstances;
	private string _promptText;

	private string _currentSelectionId = string.Empty;

	// Use this for initialization
	void Awake ()
	{
		// Makes sure the persistent AppManager exists before any Start in this scene runs.
		AppManager.FindOrCreate();
	}

	// Use this for initialization
	void Start ()
	{
		AppManager.LoadDatabase();

		_selectionInstances = new Hashtable();
		
		_selectionPrefab = (GameObject)Resources.Load("Prefabs/Selection", typeof(GameObject));
		
		// The prompt text comes from the copy table in the language picked by CopyController.
		_promptText = CopyController.GetCopy("ar_prompt");
		GameObject promptText = promptCartel.transform.Find("Text").gameObject;
		Text promptTextComponent = promptText.GetComponent<Text>();
		promptTextComponent.text = _promptText;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void SelectSelection (JSONNode selectionData, string jid)
	{
		string sid = (string)selectionData["id"];

		Debug.Log("Scene: selecting selection '" + sid + "'");
		GameObject selection = (GameObject)Instantiate(_selectionPrefab);
		selection.GetComponent<SelectionController>().
			Initialize(selectionData);
		selection.GetComponent<SelectionController>().SelectArtworkAt(0);
		
		// Hashtable.Add throws if this joker id is already held, so a joker must be lost before it
		// can be found again.
		_selectionInstances.Add(jid, selection);
		_currentSelectionId = sid;
	}

	public void OnJokerFound (string joker_id)
	{
		Debug.Log("Joker: found (" + joker_id + ")!");
		
		promptCartel.SetActive(false);

		JSONNode selection = SelectionController.FindWithExperienceIdAndJokerId
			(Exhibition.CurrentId, joker_id);

		// The lookup can return null when no selection matches the current exhibition and joker.
		// Nothing is spawned then, but the prompt stays hidden.
		if (selection != null) {
			SelectSelection (selection, joker_id);
		}
	}
	
	public void OnJokerLost (string joker_id)
	{
		Debug.Log("Joker: lost (" + joker_id + ")");
		
		promptCartel.SetActive(true);
		KillSelectionWithJokerId(joker_id);
	}

	void KillSelectionWithJokerId(string jid)
	{
		if ((_selectionInstances!=null) && (_selectionInstances.Contains(jid)))
		{
			GameObject selection = (GameObject)_selectionInstances[jid];
			// The selection's Age becomes the timing interval. The hit is named with the selection
			// id and labelled with the current exhibition id.
			int realTimeSeconds = selection.GetComponent<SelectionController>().Age();
            string id = selection.GetComponent<SelectionController>().Id;
			googleAnalytics.LogTiming(new TimingHitBuilder()
			                          .SetTimingCategory("Tracking")
			                          .SetTimingInterval(realTimeSeconds)
			                          .SetTimingName(id)
			                          .SetTimingLabel(Exhibition.CurrentId));
			selection.GetComponent<SelectionController>().Die();

			// Removing the entry frees the joker id for the next found event.
			_selectionInstances.Remove(jid);
		}
	}

	public void Close ()
	{
		HomeController.DestroyIfExists();
		AppManager.FindOrCreate().GetComponent<AppManager>().
			GotoHome();
	}
}
