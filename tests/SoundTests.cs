using UnityEngine;
using EscapeEngine;
using SettingsSystem;
using Xunit;

/// <summary>Sound effects from a pool of handlers, background music with fades.</summary>
public class SoundTests : GameTest
{
	static int Playing(string handler)
	{
		int count = 0;
		foreach (SoundHandler h in UnityEngine.Object.FindObjectsOfTypeAll(typeof(SoundHandler)))
			if (h.name == "[Play] " + handler)
				count++;
		return count;
	}

	[Fact]
	public void AnActionPlaysAnEffectThatSoundFXOffStops()
	{
		var action = ScriptableObject.CreateInstance<PlaySoundAction>();
		action.audioName = "Tap the screen";
		action.Invoke();
		AudioSource effect = GameObject.Find("[Play] SoundHandler").GetComponent<AudioSource>();
		Assert.Equal("Tap the screen", effect.clip.name);
		Assert.False(effect.loop);

		// The clip is a few milliseconds long: it is over within the next frames.
		UnityHost.RunFrames(2);
		Assert.Equal(0, Playing("SoundHandler"));

		// Sound FX off stops the effect that is playing, and its handler is free for the next one.
		action.Invoke();
		GameObject handler = GameObject.Find("[Play] SoundHandler");
		GameManager.Instance.AudioManager.MuteSFX = true;
		Assert.False(handler.GetComponent<AudioSource>().isPlaying);
		GameManager.Instance.AudioManager.MuteSFX = false;
		action.Invoke();
		Assert.Same(handler, GameObject.Find("[Play] SoundHandler"));
	}

	[Fact]
	public void EffectHandlersAreReusedAndEachPlayingEffectHasItsOwn()
	{
		var audio = new AudioManager();
		UnityHost.RunFrames(1);
		audio.PlaySound("Tap the screen");
		GameObject first = GameObject.Find("[Play] SoundHandler");
		UnityHost.RunFrames(1);
		audio.PlaySound("Tap the screen");
		Assert.Same(first, GameObject.Find("[Play] SoundHandler"));
		UnityHost.RunFrames(1);

		// More effects at once than the pool's four handlers.
		for (int i = 0; i < 6; i++)
			audio.PlaySound("Tap the screen");
		Assert.Equal(6, Playing("SoundHandler"));
	}

	[Fact]
	public void MutedMusicFadesOutThenPausesAndResumesWithAFadeIn()
	{
		var audio = new AudioManager();
		audio.SetBackgroundSound("loop1", true);
		AudioSource music = GameObject.Find("[Play] BackgroundSound").GetComponent<AudioSource>();

		audio.MuteMusic = true;
		Assert.True(UserSettings.Get<UserPrefs>().MuteMusic);
		UnityHost.RunFrames(50);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Assert.True(music.isPlaying);

		// Unmuted during the fade: the music keeps playing and comes back to full volume.
		audio.MuteMusic = false;
		UnityHost.RunFrames(110);
		Assert.True(music.isPlaying);
		Assert.Equal(1f, music.volume, 3);

		audio.MuteMusic = true;
		UnityHost.RunFrames(95);
		Assert.True(music.isPlaying);
		UnityHost.RunFrames(10);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, music.volume);
		Assert.NotNull(GameObject.Find("[Pause] BackgroundSound"));

		audio.MuteMusic = false;
		Assert.True(music.isPlaying);
		UnityHost.RunFrames(105);
		Assert.Equal(1f, music.volume, 3);
	}
}
