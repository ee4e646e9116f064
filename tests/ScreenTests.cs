/*
 * Drives the example's scenes by loading a level, running text commands ("wait", "tap", "marker")
 * through Run, and then checking which objects GameObject.Find sees, along with their texts, audio
 * clips, textures and scales. Each test starts from the state EngineTest's constructor sets up.
 * The Home test also resets a static field by reflection so that the first-visit path is taken.
 * The timings in the "wait" commands add up across calls, so each assertion checks the screen at a
 * known time after the scene load or the tap.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens as the example joins them: its scenes, prefabs and commands.
/// </summary>
public class ScreenTests : EngineTest
{
	[Fact]
	public void HomeShowsTheSplashAndIntroOnTheFirstVisitAndThePlayButtonAtOnceOnARevisit ()
	{
		// This static field outlives a single test, so it is cleared here so that this Home visit
		// counts as the first one and the splash is expected.
		typeof(AppManager).GetField("_isHomeScenePlayedOnce", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Application.LoadLevel("Home");
		GameObject manager = AppManager.FindOrCreate();
		// A second call must return the same manager rather than create another one.
		Assert.Same(manager, AppManager.FindOrCreate());
		Run("wait 0.1");
		Assert.True(Shown("Splash") && !Shown("PlayButton"));
		// 3.2 s after the load the splash has gone; at 7.2 s, after the next wait, the replay
		// button takes the audio info button's place.
		Run("wait 3.1");
		Assert.False(Shown("Splash") || Shown("ReplayIntroButton"));
		Assert.True(Shown("AudioInfoButton") && Shown("PlayButton"));
		Assert.Equal("en_intro", GameObject.Find("HomeController").GetComponent<AudioSource>().clip.name);
		Assert.Equal("Courtesy of\nthe city museum", GameObject.Find("CourtesyText").GetComponent<Text>().text);
		Run("wait 4");
		Assert.True(Shown("ReplayIntroButton") && !Shown("AudioInfoButton"));

		// The second visit in the same run is expected to show the play button within 0.1 s with
		// no splash, and the manager is expected to survive the scene change.
		manager.GetComponent<AppManager>().GotoHome();
		Run("wait 0.1");
		Assert.True(Shown("PlayButton") && !Shown("Splash"));
		Assert.Same(manager, AppManager.FindOrCreate());
	}

	[Fact]
	public void GotoARViewShowsTheLoadingPercentageThenThePrompt ()
	{
		Application.LoadLevel("Home");
		Text loading = GameObject.Find("LoadingText").GetComponent<Text>();
		// 0.2 s after the tap the loading text reads 25%. After a further 0.3 s, 0.5 s after the
		// tap, the prompt is up.
		Run("wait 0.1", "tap HomeController GotoARView", "wait 0.2");
		Assert.Equal("Loading 25%", loading.text);
		Run("wait 0.3");
		Assert.Equal("Point the camera at a joker", GameObject.Find("PromptCartel").transform.Find("Text").GetComponent<Text>().text);
	}

	[Fact]
	public void AFoundMarkerShowsTheFirstArtworkOfItsSelectionUntilItIsLost ()
	{
		Application.LoadLevel("Home");
		Run("tap HomeController GotoARView", "wait 0.5", "marker joker_a TRACKED", "wait 0.1");
		Assert.False(Shown("PromptCartel") || Shown("HomeController"));
		// The selection's instance is found by its clone name followed by the selection id, and
		// its first child is the artwork.
		Transform artwork = GameObject.Find("Selection(Clone) #sel_harbour").transform.GetChild(0);
		Renderer plane = artwork.Find("Plane").GetComponent<Renderer>();
		Assert.Equal("harbour(Clone)", plane.material.mainTexture.name);
		// Vector3.ToString prints one decimal per axis, so the scale is compared as that string.
		Assert.Equal("(8.0, 1.0, 6.0)", plane.transform.localScale.ToString());
		Assert.Equal("harbour_side(Clone)", artwork.Find("FlatBox").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(Color.black, artwork.Find("oak(Clone)").GetComponent<Renderer>().materials[1].color);
		Transform footer = GameObject.Find("Footer").transform;
		Assert.Equal("<b>Louise Martin</b>, <i>The Harbour</i> at dawn, 1908",
			footer.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);

		// The console is redirected to capture the timing line that is written when the marker is
		// lost.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run("wait 2", "marker joker_a NOT_FOUND");
		Console.SetOut(console);
		// The interval 2 matches the 2 s wait between tracking and losing the marker, and the
		// label is the current exhibition, "spring".
		Assert.Contains("timing hit (category 'Tracking', interval 2, name 'sel_harbour', label 'spring')", output.ToString());
		Assert.True(Shown("PromptCartel"));
		Assert.Equal(0, footer.childCount);
		Assert.False(Shown("Selection(Clone) #sel_harbour"));

		// joker_c has a selection in the other exhibition only.
		Run("marker joker_c TRACKED", "wait 0.1");
		Assert.False(Shown("PromptCartel"));
		// Player.roots holds the scene's root objects, so no selection of any id was built for
		// joker_c.
		Assert.DoesNotContain(Player.roots, o => o.name.StartsWith("Selection"));

		// Without its side texture, the artwork still gets its frame and picture.
		string side = Path.Combine(AppContext.BaseDirectory, "Resources", "Artworks", "harbour_side.png");
		// Renaming the file makes the side texture missing; the finally block restores it so that
		// later tests still find it, even if Run throws.
		File.Move(side, side + ".off");
		try
		{
			Run("marker joker_c NOT_FOUND", "marker joker_a TRACKED", "wait 0.1");
		}
		finally
		{
			File.Move(side + ".off", side);
		}
		artwork = GameObject.Find("Selection(Clone) #sel_harbour").transform.GetChild(0);
		Assert.Equal("harbour(Clone)", artwork.Find("Plane").GetComponent<Renderer>().material.mainTexture.name);
		Assert.NotNull(artwork.Find("oak(Clone)"));
	}

	[Fact]
	public void InfoSwitchesBetweenItsTextAndTheLabelsAndClosesToHome ()
	{
		Application.LoadLevel("Home");
		Run("tap HomeController GotoInfo", "wait 0.5");
		// The button that switches to the labels reads "Artworks" in English.
		Assert.Equal("Artworks", GameObject.Find("ArtistsButton").transform.GetChild(0).GetComponent<Text>().text);
		Assert.True(Shown("EnglishText") && !Shown("FrenchText") && !Shown("ArtistsText"));
		Run("tap InfoController ShowArtists");
		Assert.True(Shown("ArtistsText") && !Shown("EnglishText"));
		Assert.Equal(CartelController.BuildAllCartelsText(), GameObject.Find("ArtistsText").GetComponent<Text>().text);
		ColorBlock colors = GameObject.Find("ArtistsButton").GetComponent<Button>().colors;
		// The tab that is showing has its normal colour set to its pressed colour.
		Assert.Equal(colors.pressedColor, colors.normalColor);

		Run("tap InfoController Close", "wait 0.1");
		Assert.True(Shown("PlayButton") && !Shown("InfoController"));
		// Closing back to Home leaves exactly one HomeController root, not a duplicate.
		Assert.Single(Player.roots, o => o.name == "HomeController");
	}
}
