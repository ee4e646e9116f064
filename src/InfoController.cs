/*
 * Shows the info screen, which has a general tab and an artworks tab. Start sets the button labels
 * from CopyController and the artworks text from CartelController, and the first Update opens the
 * general tab. Each Show method scrolls back to the top, hides the other tab and highlights its
 * own button by swapping that button's normal color. Close removes the object named HomeController
 * and asks AppManager to go home.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoController : MonoBehaviour {
	public Text frenchText;
	public Text englishText;
	public Button infoButton;
	public Button artistsButton;
	public Text artistsText;
	public ScrollRect scrollRect;
	
	private bool _initialized;
	
	void Awake()
	{
		// Ensure the master .FindOrCreate() always gets called first!
		AppManager.FindOrCreate();
	}

    // Use this for initialization
    void Start () {
		infoButton.GetComponentInChildren<Text>().text = CopyController.GetCopy("info_general");
		artistsButton.GetComponentInChildren<Text>().text = CopyController.GetCopy("info_artworks");
		artistsText.GetComponent<Text>().text = CartelController.BuildAllCartelsText();
    }

    // Update is called once per frame
    void Update () {
		// The _initialized flag makes ShowInfo run once, on the first frame after Start.
		if (!_initialized) {
			ShowInfo();
			_initialized = true;
		}
    }
	
	public void Close() {
		HomeController.DestroyIfExists();
		// The HomeController that GotoInfo kept alive is removed before AppManager switches to
		// home.
		AppManager.FindOrCreate().GetComponent<AppManager>().GotoHome();
	}
	
	private void setButtonActive(Button b, bool active) {
		ColorBlock buttonColors = b.GetComponent<Button>().colors;
		// An active tab shows its pressed color as its normal color, and an inactive tab shows its
		// disabled color.
		if (active) {
			buttonColors.normalColor = buttonColors.pressedColor;
		} else {
			buttonColors.normalColor = buttonColors.disabledColor;
		}
		b.GetComponent<Button>().colors = buttonColors;
	}
	
	private void HideInfo() {
		setButtonActive(infoButton, false);			
		frenchText.gameObject.SetActive(false);
		englishText.gameObject.SetActive(false);
	}
	
	public void ShowInfo() {
		// A vertical normalized position of 1 is the top of the scroll view.
		scrollRect.verticalNormalizedPosition = 1.0f;
		HideArtists();
		setButtonActive(infoButton, true);
		string lang = CopyController.Language;
		// Only "fr" and "en" reveal a text, so any other language code leaves both texts hidden.
		if (lang == "fr") {
			frenchText.gameObject.SetActive(true);
		}
		if (lang == "en") {
			englishText.gameObject.SetActive(true);
		}
	}
	
	private void HideArtists() {
		setButtonActive(artistsButton, false);			
		artistsText.gameObject.SetActive(false);
	}

	public void ShowArtists() {
		scrollRect.verticalNormalizedPosition = 1.0f;
		HideInfo();
		setButtonActive(artistsButton, true);			
		artistsText.gameObject.SetActive(true);
	}
	
	public void GotoWebsite() {
		Application.OpenURL("http://www.artguide-app.example");
	}
}
