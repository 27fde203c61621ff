/*
 * Tests UserSettings and ApplicationSettings. The bundled UserPrefs default is copied to the data
 * folder on first read, and a change written with Set survives a cleared cache. An unreadable file
 * logs an error and throws KeyNotFoundException. Pack lists with empty levels or no packs read
 * back as written, FontConfig serializes back to the same XML, and ButtonUIController sizes
 * buttons per language. ClearCache is used between writes and reads so the next Get goes back to
 * the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

/// <summary>Bundled settings copied to the data folder and kept there; fonts and sizes per language.</summary>
public class SettingsTests : GameTest
{
	static string PrefsFile { get { return Path.Combine(Application.persistentDataPath, "UserSettings", "UserPrefs.xml"); } }

	[Fact]
	public void DefaultIsCopiedOnceAndAChangeSurvivesAFreshLoad()
	{
		UserPrefs prefs = UserSettings.Get<UserPrefs>();
		Assert.True(File.Exists(PrefsFile));
		Assert.False(prefs.MuteMusic);
		Assert.True(prefs.IsAdEnable);
		prefs.MuteMusic = true;
		prefs.IsAdEnable = false;
		UserSettings.Set(prefs);
		// Clearing the cache forces a fresh read, so the values come from the file and not from
		// the same object.
		ClearCache(typeof(UserSettings));
		UserPrefs loaded = UserSettings.Get<UserPrefs>();
		Assert.NotSame(prefs, loaded);
		Assert.True(loaded.MuteMusic);
		Assert.False(loaded.IsAdEnable);
		// MuteSFX was never changed, so it keeps its default after the round trip.
		Assert.False(loaded.MuteSFX);
	}

	[Fact]
	public void AnUnreadableSavedFileIsReportedAsMissing()
	{
		UserSettings.Get<UserPrefs>();
		// The file is replaced with text that is not XML, and the cache is cleared so the next Get
		// must parse it.
		File.WriteAllText(PrefsFile, "not xml");
		ClearCache(typeof(UserSettings));
		string log = CaptureLog(() => Assert.Throws<KeyNotFoundException>(() => UserSettings.Get<UserPrefs>()));
		Assert.Contains("LogError", log);
	}

	[Fact]
	public void PacksWithNoLevelsAndNoPacksAtAllAreSavedAndReadBack()
	{
		// The first Get creates the file; it is then replaced with two packs whose level lists are
		// empty.
		UserSettings.Get<GamePacks>();
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "UserSettings", "PackConfig.xml"),
			"<Packs><Pack packNameKey=\"a\" isPackOpen=\"True\"><PackLevelsList></PackLevelsList></Pack>" +
			"<Pack packNameKey=\"b\" isPackOpen=\"False\"><PackLevelsList></PackLevelsList></Pack></Packs>");
		ClearCache(typeof(UserSettings));
		// The packs are read, written back and read again from disk, so both reading and writing
		// must handle empty level lists.
		UserSettings.Set(UserSettings.Get<GamePacks>());
		ClearCache(typeof(UserSettings));
		List<GamePack> packs = UserSettings.Get<GamePacks>().Packs;
		Assert.Equal(new[] { "a", "b" }, packs.ConvertAll(p => p.PackName));
		Assert.Equal(0, packs[1].GetLevelsCount());

		// A list with no packs at all also reads back as an empty list.
		UserSettings.Set(new GamePacks { Packs = new List<GamePack>() });
		ClearCache(typeof(UserSettings));
		Assert.Empty(UserSettings.Get<GamePacks>().Packs);
	}

	[Fact]
	public void FontSizesAreWrittenInTheFormTheyAreReadIn()
	{
		var serializer = new XmlSerializer(typeof(FontConfig));
		var text = new StringWriter();
		serializer.Serialize(text, ApplicationSettings.Get<FontConfig>());
		var again = new StringWriter();
		// Serializing, deserializing and serializing again must give the same text, so reading
		// keeps every font size in the form it was written.
		serializer.Serialize(again, serializer.Deserialize(new StringReader(text.ToString())));
		Assert.Equal(text.ToString(), again.ToString());
	}

	[Theory]
	[InlineData("English", ButtonUIController.ButtonType.BaseButton, ButtonUIController.ShiftPositionVector.Center, 40, 300, 90, 0)]
	[InlineData("English", ButtonUIController.ButtonType.SpecialButton1, ButtonUIController.ShiftPositionVector.Left, 36, 260, 80, -4)]
	[InlineData("German", ButtonUIController.ButtonType.SpecialButton2, ButtonUIController.ShiftPositionVector.Right, 28, 260, 70, 3)]
	[InlineData("German", ButtonUIController.ButtonType.BigButton, ButtonUIController.ShiftPositionVector.Left, 42, 440, 120, -6)]
	public void ButtonsTakeTheirLanguagesSizes(string language, ButtonUIController.ButtonType type,
		ButtonUIController.ShiftPositionVector shift, int font, int width, int height, int x)
	{
		// The language is restored in finally, so later tests keep their own language even when an
		// assert fails.
		string old = Localization.language;
		try
		{
			Localization.language = language;
			GameObject button = new GameObject("Button", typeof(BoxCollider));
			// The button starts at y 5; the shift must set only x and keep y and z.
			button.transform.localPosition = new Vector3(0, 5, 0);
			UISprite background = new GameObject("Background", typeof(UISprite)).GetComponent<UISprite>();
			UILabel label = new GameObject("Label", typeof(UILabel)).GetComponent<UILabel>();
			background.transform.parent = button.transform;
			label.transform.parent = button.transform;
			ButtonUIController controller = button.AddComponent<ButtonUIController>();
			controller.buttonType = type;
			controller.shiftPositionVector = shift;
			// One frame lets the controller apply the language's font, size and shift.
			UnityHost.RunFrames(1);
			Assert.Equal(font, label.fontSize);
			Assert.Equal((width, height), (background.width, background.height));
			// The collider takes the background's width and height, with a depth of 1.
			Assert.Equal(new Vector3(width, height, 1), button.GetComponent<BoxCollider>().size);
			Assert.Equal(new Vector3(x, 5, 0), button.transform.localPosition);
		}
		finally
		{
			Localization.language = old;
		}
	}
}
