/*
 * Drives the home screen. Start hides the controls, loads the intro clip for the current language,
 * and fills the courtesy and loading texts. When AppManager.IsHomeScenePlayedOnce() is false, it
 * shows the splash for three seconds and then starts the intro sound and PlayAnimation; otherwise
 * it shows the play button at once. Button handlers replay the intro, open the Info scene, or
 * begin an asynchronous load of ARview, and Update writes that load's progress into the loading
 * text. Before either scene load, DontDestroyOnLoad keeps this component alive, and
 * DestroyIfExists later removes a GameObject named HomeController.
 */
using UnityEngine;
using System.Collections;

public class HomeController : MonoBehaviour {
	
	public GameObject splash;
	private AudioSource _audioSource;
	private AudioClip _audioClip;
	
	public GameObject startMap;
	public GameObject endMap;	

	public GameObject audioInfoButton;
	public GameObject replayIntroButton;
	public GameObject playButton;
	
	public GameObject CourtesyTextObject;
	public GameObject LoadingTextObject;
	private UnityEngine.UI.Text _loadingTextComponent;
	private AsyncOperation _ARViewLoadingState;

	// Lifecycle

	void Awake()
	{
		// Ensure the master .FindOrCreate() always gets called first!
		AppManager.FindOrCreate();
	}

	IEnumerator Start () {
		splash.gameObject.SetActive(false);
		playButton.SetActive(false);
		replayIntroButton.SetActive(true);
		audioInfoButton.SetActive(false);
		_audioSource = GetComponent<AudioSource>();
		// Builds the Resources path from the language code, so the language "fr" loads
		// "Audio/fr_intro".
		_audioSource.clip = Resources.Load("Audio/" +
                   CopyController.Language + "_intro",
                   typeof(AudioClip)) as AudioClip;
		
		CourtesyTextObject.SetActive(true);
		// The copy text marks line breaks with "<br>", which the UI Text shows literally, so they
		// become newlines.
		CourtesyTextObject.GetComponent<UnityEngine.UI.Text>().text = CopyController.GetCopy("courtesy").Replace("<br>", "\n");
		LoadingTextObject.SetActive(false);
		_loadingTextComponent = LoadingTextObject.GetComponent<UnityEngine.UI.Text>();
		_loadingTextComponent.text = CopyController.GetCopy("loading");
		
		if (!AppManager.IsHomeScenePlayedOnce()) {
			splash.gameObject.SetActive(true);
			yield return new WaitForSeconds(3.0f);
			splash.gameObject.SetActive(false);
			StartCoroutine("PlaySound");
			StartCoroutine("PlayAnimation");
		} else {
			playButton.SetActive (true);
		}
	}
	
	void Update() {
		if (_ARViewLoadingState != null) {
			// Once the scene load is done, the text keeps its last value instead of being
			// rewritten.
			if (_ARViewLoadingState.isDone) {
				return;
			}
			// Progress runs from 0 to 1, and CeilToInt rounds it up: 0.421 gives 42.1, which shows
			// as 43.
			_loadingTextComponent.text = CopyController.GetCopy("loading") + " " + Mathf.CeilToInt(100 * _ARViewLoadingState.progress) + "%";
		}
	}	
	
	public void Replay() {
		StartCoroutine("PlaySound");
	    playButton.SetActive(true);
	}

	public IEnumerator PlaySound() {
		replayIntroButton.SetActive(false);
		audioInfoButton.SetActive(true);
		_audioSource.Play();
        // The buttons swap back only after the clip's full length has elapsed.
        yield return new WaitForSeconds(_audioSource.clip.length);
		audioInfoButton.SetActive(false);
		replayIntroButton.SetActive(true);
	}
	
	public IEnumerator PlayAnimation() {
		playButton.SetActive(false);
		// The play button is hidden, then shown again after a zero-second wait.
		yield return new WaitForSeconds(0.0f);
	    playButton.SetActive(true);
	}

	public void GotoInfo() {
		DontDestroyOnLoad(this);
		Application.LoadLevelAsync("Info");
	}
	
	public void GotoARView() {
		CourtesyTextObject.SetActive(false);
		LoadingTextObject.SetActive(true);
		playButton.SetActive (false);
		DontDestroyOnLoad(this);
		StartCoroutine("StartLoadingARViewAsync");
	}
	
	public IEnumerator StartLoadingARViewAsync() {
		// The operation is kept in a field so that Update can read its progress every frame.
		_ARViewLoadingState = Application.LoadLevelAsync("ARview");
		yield return _ARViewLoadingState;
	}

	public static void DestroyIfExists()
	{
		// The object is looked up by name, so it is found only if a GameObject is named exactly
		// "HomeController".
		var existingSingleton = GameObject.Find("HomeController");
		if (existingSingleton)
		{
			Object.Destroy(existingSingleton);
		}
	}

	public void ShowAudioInfo() {
		new MobileNativeMessage(CopyController.GetCopy("info_audio_title"), CopyController.GetCopy("info_audio_message"));
	}
}
