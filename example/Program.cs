// The host's part, since no Unity player runs here: builds the scenes and prefabs in code (just the
// objects, names, children and links that the scripts look up or are given in the editor), loads
// Home, then runs the player loop and feeds it taps and markers read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
	/// <summary>
	/// Maps each trackable name to its image target for the marker command; BuildARView fills it,
	/// and a repeated joker id keeps the last target.
	/// </summary>
	private static readonly Dictionary<string, TrackableBehaviour> _targets = new Dictionary<string, TrackableBehaviour>();

	public static void Main ()
	{
		// Must come before the load, because Load looks the scene builder up by name, and the
		// frame prefabs and ARview need the database that Register loads.
		Register();
		Application.LoadLevel("Home");
		string line;
		// Commands run until standard input ends; no frame runs and the clock never moves except
		// through wait.
		while ((line = Console.ReadLine()) != null)
			Execute(line);
	}

	public static void Register ()
	{
		Player.AddScene("Home", BuildHome);
		Player.AddScene("Info", BuildInfo);
		Player.AddScene("ARview", BuildARView);

		// Prefabs are marked as assets, so Awake skips them here and runs on each Instantiate copy
		// instead, and GameObject.Find never returns them.
		Resources.AddPrefab("Prefabs/AppManager").AddComponent<AppManager>();
		Resources.AddPrefab("Prefabs/Selection").AddComponent<SelectionController>();
		GameObject artwork = Resources.AddPrefab("Prefabs/Artwork");
		artwork.AddComponent<ArtworkController>();
		Make<Renderer>("Plane", artwork.transform);
		Make<Renderer>("FlatBox", artwork.transform);
		GameObject cartel = Resources.AddPrefab("Prefabs/Cartel");
		cartel.AddComponent<CartelController>();
		Make<Text>("Text", Make("TextPanel", cartel.transform).transform);
		Make<Text>("Size", Make("SizePanel", cartel.transform).transform);

		// Loaded before the loop below, which reads db.frames to make one prefab per frame, named
		// Frames/ plus its resource_name, with a two-material renderer.
		AppManager.LoadDatabase();
		foreach (JSONNode frame in AppManager.db.frames)
			Resources.AddPrefab("Frames/" + frame["resource_name"].Value).AddComponent<Renderer>().materials =
				new[] { new Material(), new Material() };
	}

	/// <summary>
	/// wait SECONDS | tap OBJECT METHOD | marker NAME STATUS | screen
	/// </summary>
	public static void Execute (string line)
	{
		// Splitting drops empty entries, so a blank line yields no words and returns before it is
		// echoed.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine("> " + line);
		// Run turns seconds into round(seconds / 0.1) frames: wait 1 runs 10 frames, wait 0.04
		// runs none; a tap reaches the first active scene object of that name and every behaviour
		// on it that has the method; a marker status is an enum name such as TRACKED.
		if (words[0] == "wait")
			Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "tap" && GameObject.Find(words[1]))
			GameObject.Find(words[1]).SendMessage(words[2]);
		else if (words[0] == "marker" && _targets.ContainsKey(words[1]))
			_targets[words[1]].OnTrackerUpdate(Enum.Parse<TrackableBehaviour.Status>(words[2]));
		else if (words[0] == "screen")
			foreach (GameObject root in Player.roots)
				Print(root, "");
		else
			Console.WriteLine("Nothing to do: no such command, object or marker.");
	}

	private static void Print (GameObject o, string indent)
	{
		// An inactive object hides its whole subtree.
		if (!o.activeSelf)
			return;
		string line = indent + o.name;
		Text text = o.GetComponent<Text>();
		// Continuation lines of a multi-line text are indented three spaces past the object's
		// name.
		if (text)
			line += ": \"" + (text.text ?? "").Replace("\n", "\n" + indent + "   ") + "\"";
		Renderer renderer = o.GetComponent<Renderer>();
		if (renderer)
			line += " [renderer " + (renderer.enabled ? "on" : "off") + ", texture "
				+ (renderer.material.mainTexture ? renderer.material.mainTexture.name : "none") + ", colours "
				+ string.Join(" ", renderer.materials.Select(m => m.color)) + "]";
		// Default values are left out: position only when not zero, scale only when not (1, 1, 1).
		if (!o.transform.position.Equals(default(Vector3)))
			line += " position " + o.transform.position;
		if (!o.transform.localScale.Equals(new Vector3(1f, 1f, 1f)))
			line += " scale " + o.transform.localScale;
		Console.WriteLine(line);
		for (int i = 0; i < o.transform.childCount; i++)
			Print(o.transform.GetChild(i).gameObject, indent + "  ");
	}

	private static GameObject Make (string name, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent, false);
		return o;
	}

	/// <summary>
	/// AddComponent first adds any RequireComponent types, and a behaviour's Awake runs inside it,
	/// so in the builders below Awake comes before the field assignments while Start waits for the
	/// next frame.
	/// </summary>
	private static T Make<T> (string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	private static void BuildHome ()
	{
		HomeController home = Make<HomeController>("HomeController");
		home.gameObject.AddComponent<AudioSource>();
		home.splash = Make("Splash");
		home.startMap = Make("StartMap");
		home.endMap = Make("EndMap");
		home.audioInfoButton = Make("AudioInfoButton");
		home.replayIntroButton = Make("ReplayIntroButton");
		home.playButton = Make("PlayButton");
		home.CourtesyTextObject = Make<Text>("CourtesyText").gameObject;
		home.LoadingTextObject = Make<Text>("LoadingText").gameObject;
	}

	private static void BuildInfo ()
	{
		InfoController info = Make<InfoController>("InfoController");
		info.frenchText = Make<Text>("FrenchText");
		info.frenchText.text = "(Texte d'information de la scène)";
		// Built inactive, so GameObject.Find cannot return them and screen does not print them
		// until they are activated.
		info.frenchText.gameObject.SetActive(false);
		info.englishText = Make<Text>("EnglishText");
		info.englishText.text = "(The scene's information text)";
		info.englishText.gameObject.SetActive(false);
		info.infoButton = Make<Button>("InfoButton");
		Make<Text>("Text", info.infoButton.transform);
		info.artistsButton = Make<Button>("ArtistsButton");
		Make<Text>("Text", info.artistsButton.transform);
		info.artistsText = Make<Text>("ArtistsText");
		info.scrollRect = Make<ScrollRect>("ScrollRect");
	}

	private static void BuildARView ()
	{
		GameObject camera = Make("ARCamera");
		camera.AddComponent<QCARBehaviour>();
		camera.AddComponent<KeepAliveBehaviour>();
		ARViewController ar = Make<ARViewController>("ARViewController");
		ar.googleAnalytics = ar.gameObject.AddComponent<GoogleAnalyticsV3>();
		ar.promptCartel = Make("PromptCartel");
		Make<Text>("Text", ar.promptCartel.transform);
		Make("Footer");
		// Clearing drops targets from an earlier ARview build, so each marker name maps to this
		// build's target.
		_targets.Clear();
		foreach (JSONNode joker in AppManager.db.jokers)
		{
			ImageTargetBehaviour target = Make<ImageTargetBehaviour>("ImageTarget " + joker["id"].Value);
			// Uses the implicit string conversion, so a joker without id gives an empty name.
			target.TrackableName = joker["id"];
			target.gameObject.AddComponent<JokerController>().ARViewController = ar;
			_targets[target.TrackableName] = target;
		}
	}
}
