/*
 * Runs scenes through the Play helpers and checks the score displays, the screen menu and the free
 * camera's light toggle by what each one shows or draws after a set number of frames.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class DisplayTests
{
	[Fact]
	public void ANumDisplayLightsOneDigitPerSlot()
	{
		Scene();
		NumDisplay display = Scenes.displays[0];
		display.numToBeDisplayed = 48213;
		Frames(1);
		Assert.Equal("48213", Scenes.Shown(display));
	}

	[Fact]
	public void NumDisplayClampsAndBlanksHigherSlotsOnEachChange()
	{
		Scene();
		NumDisplay display = Scenes.displays[0];
		// Each pair is a number and the five-slot text expected for it. A value above five digits
		// clamps, so 123456 shows "99999". A smaller value blanks the unused higher slots, so 42
		// shows "   42", even right after 350 filled three slots.
		foreach (var (number, shown) in new[] { (123456, "99999"), (7, "    7"), (1000, " 1000"), (350, "  350"), (42, "   42"), (0, "    0") }) {
			display.numToBeDisplayed = number;
			Frames(1);
			Assert.Equal(shown, Scenes.Shown(display));
		}
		Assert.Equal(0, display.numToBeDisplayed);
	}

	/// <summary>
	/// Presses and releases the pointer at one spot, then runs two frames before the caller checks
	/// the result.
	/// </summary>
	static void Click(float x, float y)
	{
		Input.PointerDown(x, y);
		Input.PointerUp();
		Frames(2);
	}

	[Fact]
	public void TheScreenMenuDrawsItsPagesAndClicks()
	{
		Scene();
		GUIScript menu = GameObject.Find("Menu").GetComponent<GUIScript>();
		Assert.Equal(new[] { "Start Game", "Options", "Game Center", "Remove Ads", "More Games" }, GUI.drawn.GetRange(0, 5));
		// Clicks three eighths of the way down the screen, plus 10. The test expects this to reach
		// the second menu item and switch guiMode to 1.
		Click(400, Screen.height / 8 * 3 + 10);
		Assert.Equal(1, menu.guiMode);
		Assert.Equal(new[] { "Music", "Sound", "Back", "On", "On" }, GUI.drawn.GetRange(0, 5));
		Click(400, Screen.height / 8 * 7 + 10);
		Assert.Equal(0, menu.guiMode);
		Click(400, Screen.height / 8 * 5 + 10);
		Assert.Equal(2, menu.guiMode);
		Assert.Equal(new[] { "Remove Ads?", "Back" }, GUI.drawn.GetRange(0, 2));
		// Each of the three clicks that changed the page is expected to play the chink sound once.
		Assert.Equal(new[] { menu.chinkSound, menu.chinkSound, menu.chinkSound }, menu.audio.played);
		// thisStyle is private, so it is read by reflection. Start is expected to pick daStyle2 at
		// the default screen height and daStyle once the height is 480.
		FieldInfo style = typeof(GUIScript).GetField("thisStyle", BindingFlags.NonPublic | BindingFlags.Instance);
		menu.daStyle = new GUIStyle();
		menu.daStyle2 = new GUIStyle();
		menu.Start();
		Assert.Same(menu.daStyle2, style.GetValue(menu));
		Screen.height = 480;
		menu.Start();
		Assert.Same(menu.daStyle, style.GetValue(menu));
	}

	[Fact]
	public void FreecamsToggleSwitchesItsLight()
	{
		// The light starts disabled. One frame of Freecam turns it on and draws the single toggle
		// label, and a click at (10, 10) turns it off again.
		Clean();
		GameObject free = Scenes.Make("Free");
		Light light = free.AddComponent<Light>();
		light.enabled = false;
		free.AddComponent<Freecam>().dynamicLight = light;
		Frames(1);
		Assert.True(light.enabled);
		Assert.Equal("Enable Dynamic Light.", Assert.Single(GUI.drawn));
		Click(10, 10);
		Assert.False(light.enabled);
	}
}
