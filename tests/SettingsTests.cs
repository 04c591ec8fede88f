/*
 * Checks that sound and music start on, are stored in PlayerPrefs and flip with their switches.
 * The switches move the on and off markers between x 3 and 8 and start or stop the black hole's
 * audio and the camera's music. Stored zeros are read when the game scene starts, and IfPlay
 * sources follow the sound flag.
 */
using UnityEngine;
using Xunit;
using static Play;

public class SettingsTests
{
	/// <summary>
	/// Reads a marker's local x, which tells whether its switch shows as on (3) or off (8).
	/// </summary>
	static float X(string marker) => GameObject.Find(marker).transform.localPosition.x;

	[Fact]
	public void SoundAndMusicDefaultOnAndTheSwitchesFlipAndStoreThem()
	{
		GameObject ship = Scene();
		AudioSource hole = Scenes.blackHole.gameObject.audio, music = Camera.main.gameObject.audio;
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
		Assert.True(hole.isPlaying);
		Assert.True(music.isPlaying);
		Assert.Equal((3f, 8f, 3f, 8f), (X("SoundOn"), X("SoundOff"), X("MusicOn"), X("MusicOff")));
		ship.SendMessage("SoundSwitch");
		ship.SendMessage("MusicSwitch");
		Assert.Equal((0, 0, 0, 0), (GameCore.soundOn, PlayerPrefs.GetInt("Sound"), GameCore.musicOn, PlayerPrefs.GetInt("Music")));
		Assert.False(hole.isPlaying);
		// The hole stops at once, but the music is checked only after two frames.
		Frames(2);
		Assert.False(music.isPlaying);
		Assert.Equal((8f, 3f, 8f, 3f), (X("SoundOn"), X("SoundOff"), X("MusicOn"), X("MusicOff")));
		ship.SendMessage("SoundSwitch");
		ship.SendMessage("MusicSwitch");
		Frames(2);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
		Assert.True(hole.isPlaying);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void StoredSettingsAreReadAtStartAndIfPlayFollowsSound()
	{
		Clean();
		// The stored zeros are set before the scene is built, so they are what the game reads at
		// start.
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		Scenes.Game();
		GameObject quiet = Scenes.Make("Quiet");
		quiet.AddComponent<AudioSource>();
		quiet.AddComponent<IfPlay>();
		Frames(2);
		Assert.Equal((0, 0), (GameCore.soundOn, GameCore.musicOn));
		Assert.False(Scenes.blackHole.gameObject.audio.isPlaying);
		Assert.False(Camera.main.gameObject.audio.isPlaying);
		Assert.False(quiet.audio.isPlaying);
		// Only an IfPlay made after sound is switched on plays; the quiet one stays silent.
		GameCore.soundOn = 1;
		GameObject loud = Scenes.Make("Loud");
		loud.AddComponent<AudioSource>();
		loud.AddComponent<IfPlay>();
		Frames(1);
		Assert.True(loud.audio.isPlaying);
	}
}
