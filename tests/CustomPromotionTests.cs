/*
 * Runs the promotion code against a loopback HTTP server. The server sends a copy of the bundled
 * promotion XML with its texts changed, plus PNG images of known heights. The constructor builds
 * the served files and subscribes to the second more-games feature event. Dispose unsubscribes,
 * stops the server and deletes the saved copies, so each test starts from the bundled data. Tests
 * pump frames with RunUntil while the fetch runs, then check what LoadCustomPromo components show
 * and open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using CustomPromotion;
using Xunit;

/// <summary>The promotion's features, bundled and fetched from the settings' URL (a loopback server here).</summary>
public class CustomPromotionTests : GameTest
{
	/// <summary>
	/// All four names are deleted from the persistent data path after each test; entries 1 to 3
	/// also name the feature images the server sends.
	/// </summary>
	static readonly string[] Saved = { "promotion", "main_feature", "more_games_1_feature", "more_games_2_feature" };
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	TcpListener server;
	FeatureInfo received;

	public CustomPromotionTests()
	{
		string xml = ((TextAsset)Resources.Load("CustomPromotion/promotion", typeof(TextAsset))).text;
		// Each replacement changes visible text, so fetched values differ from bundled ones: "More
		// escape rooms" becomes "Even more escape rooms", and a link ending "/and" becomes
		// "/android".
		files["/promotion.xml"] = Encoding.UTF8.GetBytes(xml.Replace("More", "Even more").Replace("Try", "Now try").Replace("/and<", "/android<"));
		for (int i = 1; i < 4; i++)
			files["/" + Saved[i] + ".png"] = new Texture2D(i, i + 1).EncodeToPNG();
		PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent += Received;
	}

	public override void Dispose()
	{
		PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent -= Received;
		server?.Stop();
		foreach (string name in Saved)
			File.Delete(Path.Combine(Application.persistentDataPath, name));
		base.Dispose();
	}

	void Received(FeatureInfo info)
	{
		received = info;
	}

	/// <summary>A loopback HTTP server for the promotion's files, one request per connection.</summary>
	void Serve()
	{
		server = new TcpListener(IPAddress.Loopback, 8765);
		// ReuseAddress lets each test bind the fixed port 8765 again right after the previous
		// test's listener stopped.
		server.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		server.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				using TcpClient client = await server.AcceptTcpClientAsync();
				try
				{
					NetworkStream stream = client.GetStream();
					var reader = new StreamReader(stream);
					// Only the path from the request line is used; the loop below reads the
					// headers up to the blank line before the answer is written.
					string path = reader.ReadLine().Split(' ')[1];
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					bool found = files.TryGetValue(path, out byte[] body);
					// A path not in files gets a 404 with an empty body, which is how a test makes
					// one fetch fail.
					body = found ? body : new byte[0];
					stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write(body);
				}
				catch (Exception)
				{
					// a client that left early
				}
			}
		});
	}

	/// <summary>Frames until the condition holds or a few seconds pass.</summary>
	static void RunUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		// Gives up after 5 seconds even if the condition never holds, and the test's assertions
		// then report what did not happen.
		while (!done() && clock.Elapsed.TotalSeconds < 5)
		{
			UnityHost.RunFrames(1);
			Thread.Sleep(10);
		}
	}

	static LoadCustomPromo Promo(FeatureType type)
	{
		var go = new GameObject("Promo");
		var promo = go.AddComponent<LoadCustomPromo>();
		Set(promo, "label", go.AddComponent<UILabel>());
		Set(promo, "texture", go.AddComponent<UITexture>());
		Set(promo, "type", type);
		// One frame lets the component start and fill its label and texture.
		UnityHost.RunFrames(1);
		return promo;
	}

	static void AssertShows(LoadCustomPromo promo, string text, int height)
	{
		Assert.Equal(text, ((UILabel)Get(promo, "label")).text);
		Assert.Equal(height, ((UITexture)Get(promo, "texture")).mainTexture.height);
	}

	[Fact]
	public void MenuShowsTheBundledFeatureAtOnceThenTheFetchedOneAndOpensItsLink()
	{
		LoadCustomPromo menu = Promo(FeatureType.MainMenuFeature);
		// Before any fetch, the bundled feature shows, with an image 1 pixel high.
		AssertShows(menu, "More escape rooms are on the way!", 1);
		menu.OpenUrl();
		Assert.Equal("http://127.0.0.1:8765/games/main/and", Application.lastOpenedURL);

		Serve();
		PromotionManager.Init();
		RunUntil(() => received != null);
		Assert.Equal("Now try our second puzzle game", received.Text);
		Assert.Equal(4, received.Image.height);
		// The menu made before the fetch updates in place to the fetched text and its 2-high
		// image.
		AssertShows(menu, "Even more escape rooms are on the way!", 2);

		// The saved copy is shown from then on, each feature with its own text, image and link.
		AssertShows(Promo(FeatureType.MainMenuFeature), "Even more escape rooms are on the way!", 2);
		AssertShows(Promo(FeatureType.MoreGamesFirstFeature), "Now try our first puzzle game", 3);
		LoadCustomPromo second = Promo(FeatureType.MoreGamesSecondFeature);
		AssertShows(second, "Now try our second puzzle game", 4);
		second.OpenUrl();
		Assert.Equal("http://127.0.0.1:8765/games/2/android", Application.lastOpenedURL);
	}

	[Fact]
	public void FailedFetchKeepsTheDefaultsAndRaisesNothing()
	{
		// The XML is fetched, the last image is missing.
		files.Remove("/more_games_2_feature.png");
		Serve();
		// Waits for the fetch's own warning: other processes may ask the server too.
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			PromotionManager.Init();
			// Console.Out here is the synchronized wrapper that SetOut installs, and locking it
			// matches the lock its writes take, so reading the log does not race the fetch's
			// warning.
			RunUntil(() => { lock (Console.Out) return log.ToString().Contains("promotion not loaded"); });
			// A few more frames give any late event time to fire before the test checks that none
			// did.
			UnityHost.RunFrames(5);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("CustomPromotion : promotion not loaded", log.ToString());
		Assert.Null(received);
		// When one file fails, nothing is saved, and a new promo still shows the bundled text with
		// its 1-high image.
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "promotion")));
		AssertShows(Promo(FeatureType.MoreGamesSecondFeature), "Try our second puzzle game", 1);
	}
}
