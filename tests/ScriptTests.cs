/*
 * Tests the scripts' static members directly: database loading from a file or a URL, copy lookup,
 * cartel text and the finders. It also adds Vuforia behaviours to bare GameObjects and drives them
 * with Player.Frame and tracker status updates. The database tests read the shipped file, a
 * temporary file and a local HTTP listener that answers two requests in order.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;
using Vuforia;
using Xunit;

public class ScriptTests : EngineTest
{
	[Fact]
	public void LoadDatabaseReadsTheShippedFileAndMakesTheFirstExhibitionCurrent ()
	{
		// The current id is set to a different value first, so the test shows that LoadDatabase
		// resets it to the first exhibition.
		Exhibition.CurrentId = "autumn";
		AppManager.LoadDatabase();
		Assert.Equal("spring", Exhibition.CurrentId);
		Assert.Equal("joker_c", AppManager.db.jokers[2]["id"].Value);
	}

	[Fact]
	public void LoadFromFileWrapsAMissingFileAndMalformedJson ()
	{
		// A missing file and malformed JSON both surface as InvalidOperationException; their
		// messages tell them apart by the words "read" and "parse".
		Exception missing = Assert.Throws<InvalidOperationException>(() => new Database().LoadFromFile("no_such_file.json"));
		Assert.Contains("read", missing.Message);
		string path = Path.GetTempFileName();
		// The array is left unclosed so that parsing fails.
		File.WriteAllText(path, "{ \"copies\": [");
		Exception malformed = Assert.Throws<InvalidOperationException>(() => new Database().LoadFromFile(path));
		Assert.Contains("parse", malformed.Message);
	}

	[Fact]
	public async Task LoadFromFileStreamsAnHttpUrl ()
	{
		// Binding port 0 lets the OS pick a free port. The probe is stopped at once so that
		// HttpListener can take that port for the URL.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		using (HttpListener listener = new HttpListener())
		{
			listener.Prefixes.Add(url);
			listener.Start();
			// The server task answers exactly two requests, in the order the test makes them:
			// first the shipped database, then a 404 whose body is valid JSON.
			Task serve = Task.Run(() => {
				HttpListenerContext context = listener.GetContext();
				context.Response.OutputStream.Write(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "database.json")));
				context.Response.Close();
				// A server error whose page is itself JSON.
				context = listener.GetContext();
				context.Response.StatusCode = 404;
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"error\": \"not found\"}"));
				context.Response.Close();
			});
			Database db = new Database();
			db.LoadFromFile(url + "database.json");
			Assert.Equal("autumn", db.exhibitions[1]["id"].Value);
			// Even though the 404 page parses as JSON, the load is expected to fail with the
			// streaming message rather than a parse error.
			Assert.Equal("Database: unable to stream from url",
				Assert.Throws<InvalidOperationException>(() => new Database().LoadFromFile(url + "missing.json")).Message);
			// Awaiting the task surfaces any exception thrown while serving.
			await serve;
		}
	}

	[Fact]
	public void GetCopyAnswersInEachLanguageAndThrowsOnAnUnknownKey ()
	{
		// An explicit language argument overrides the current "en".
		Assert.Equal("Chargement", CopyController.GetCopy("loading", "fr"));
		Assert.Equal("Loading", CopyController.GetCopy("loading"));
		// An unknown key is expected to throw rather than fall back to a default.
		Assert.Throws<NullReferenceException>(() => CopyController.GetCopy("no_such_key"));
	}

	[Fact]
	public void BuildCartelTextJoinsArtistTitlePartsAndYearAndFullAddsTheDetails ()
	{
		Assert.Equal("<b>Henri Dubois</b>, Portrait of <i>Madame R.</i>, 1921",
			CartelController.BuildCartelText(CartelController.Find("c_portrait")));
		// In French, the full form adds the medium, the size and the credit, each on its own line
		// after the main line.
		CopyController.Language = "fr";
		Assert.Equal("<b>Louise Martin</b>, <i>Nature morte</i> aux citrons (étude), 1912\nHuile sur toile\n24 x 30 cm\n© Musée de la ville",
			CartelController.BuildCartelText(CartelController.Find("c_still_life"), true));
	}

	[Fact]
	public void BuildAllCartelsTextHoldsEveryLabelAndAnUnknownArtistThrows ()
	{
		string all = CartelController.BuildAllCartelsText();
		foreach (JSONNode cartel in AppManager.db.cartels)
			Assert.Contains(CartelController.BuildCartelText(cartel, true) + "\n\n", all);
		// A cartel whose artist id matches no artist throws when its text is built.
		Assert.Throws<NullReferenceException>(() => CartelController.BuildCartelText(JSON.Parse("{ \"artist_id\": \"nobody\" }")));
	}

	[Fact]
	public void FindersMatchEveryKeyAndGiveNullWhenAbsent ()
	{
		// A selection matches only when both the exhibition id and the joker id agree: joker_c has
		// one in "autumn" but none in "spring".
		Assert.Equal("sel_autumn", SelectionController.FindWithExperienceIdAndJokerId("autumn", "joker_c")["id"].Value);
		Assert.Null(SelectionController.FindWithExperienceIdAndJokerId("spring", "joker_c"));
		Assert.Null(FrameController.Find("no_such_frame"));
	}

	[Fact]
	public void KeepAliveBringsAQCARBehaviourThatInstallsTheVuforiaFactory ()
	{
		// Clearing the factory shows that adding KeepAliveBehaviour installs it again.
		BehaviourComponentFactory.Instance = null;
		GameObject camera = new GameObject("ARCamera");
		camera.AddComponent<KeepAliveBehaviour>();
		Assert.NotNull(camera.GetComponent<QCARBehaviour>());
		Assert.NotNull(camera.GetComponent<ComponentFactoryStarterBehaviour>());
		Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
	}

	[Fact]
	public void DefaultTrackableEventHandlerShowsContentOnlyWhileTracked ()
	{
		ImageTargetBehaviour target = new GameObject("Target").AddComponent<ImageTargetBehaviour>();
		target.gameObject.AddComponent<DefaultTrackableEventHandler>();
		GameObject content = new GameObject("Content");
		content.transform.SetParent(target.transform);
		content.SetActive(false);
		Renderer renderer = content.AddComponent<Renderer>();
		Collider collider = content.AddComponent<Collider>();
		// One frame lets the newly added components start before the tracker updates arrive.
		Player.Frame();
		target.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		// The content begins inactive, and NOT_FOUND leaves its renderer and collider disabled.
		Assert.False(renderer.enabled || collider.enabled);
		target.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.True(renderer.enabled && collider.enabled);
	}

	[Fact]
	public void MaskOutBehaviourPutsTheMaskInEveryMaterialSlot ()
	{
		GameObject masked = new GameObject("Masked");
		masked.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
		MaskOutBehaviour mask = masked.AddComponent<MaskOutBehaviour>();
		mask.maskMaterial = new Material();
		Player.Frame();
		// Each of the three slots ends up holding the same mask material.
		Assert.Equal(new[] { mask.maskMaterial, mask.maskMaterial, mask.maskMaterial }, masked.renderer.materials);
	}
}
