/*
 * Checks how a game ends. Falling below the black hole or going out of side bounds sets gameState
 * 4 and stores each best in PlayerPrefs only when it is beaten. It also fills the four displays
 * and moves the game-over and launch panels, and then checks the retry, pause, turn and quit
 * messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameOverTests
{
	/// <summary>
	/// Display order, as the expected arrays show: traveled, best traveled, rescued, best rescued.
	/// </summary>
	static string[] Shown() => Scenes.displays.Select(Scenes.Shown).ToArray();
	static float X(string name) => GameObject.Find(name).transform.localPosition.x;

	/// <summary>
	/// Launches, sends the Kongregate login text, stores the given bests, sets score 7.6 and
	/// rescueScore 2, then drops the ship one unit below the hole and runs two frames.
	/// </summary>
	static GameObject Falling(int bestTraveled, int bestRescued)
	{
		GameObject ship = Launched();
		ship.SendMessage("OnKongregateAPILoaded", "42|pilot|token");
		PlayerPrefs.SetInt("Traveled", bestTraveled);
		PlayerPrefs.SetInt("Rescued", bestRescued);
		GameCore.score = 7.6f;
		GameCore.rescueScore = 2;
		ship.transform.position = new Vector3(0, Scenes.blackHole.position.y - 1, 0);
		Frames(2);
		return ship;
	}

	[Fact]
	public void FallingBelowTheHoleEndsTheGame()
	{
		GameObject ship = Falling(3, 1);
		Assert.Equal(4, GameCore.gameState);
		Assert.False(ship.GetComponent<Renderer>().enabled);
		Assert.Equal(70, ship.transform.position.x, 1);
		// A score of 7.6 is stored as 7, so it is cut down, not rounded up. The Kongregate
		// submission keeps 7.6.
		Assert.Equal((7, 2), (PlayerPrefs.GetInt("Traveled"), PlayerPrefs.GetInt("Rescued")));
		Assert.Equal(new[] { "    7", "    7", "    2", "    2" }, Shown());
		Assert.Contains(ship.GetComponent<GameCore>().endGameSound, Scenes.blackHole.gameObject.audio.played);
		Assert.Contains("kongregate.stats.submit(\"Score\", 7.6)", Application.page);
		// At game over, GameOver moves to x 0 and Launch to x 24. MenuReset and OverRetry put them
		// back at -24 and 0.
		Assert.Equal((0f, 24f), (X("GameOver"), X("Launch")));
	}

	[Fact]
	public void BestsAreStoredOnlyWhenBeatenAndOutOfBoundsShowsThem()
	{
		Falling(50, 9);
		Assert.Equal((50, 9), (PlayerPrefs.GetInt("Traveled"), PlayerPrefs.GetInt("Rescued")));
		Assert.Equal(new[] { "    7", "   50", "    2", "    9" }, Shown());
		GameObject ship = Launched();
		GameCore.score = 12;
		// x 17 is taken as out of side bounds. Unlike a fall, the ship stays visible and is not
		// moved to x 70.
		ship.transform.position = new Vector3(17, ship.transform.position.y, 0);
		Frames(2);
		Assert.Equal(4, GameCore.gameState);
		Assert.True(ship.GetComponent<Renderer>().enabled);
		Assert.Equal(17, ship.transform.position.x, 0);
		Assert.Equal(12, PlayerPrefs.GetInt("Traveled"));
		Assert.Equal(new[] { "   12", "   12", "    0", "    0" }, Shown());
		Assert.Equal((0f, 24f), (X("GameOver"), X("Launch")));
	}

	[Fact]
	public void MenusRetryPauseTurnAndQuit()
	{
		GameObject ship = Falling(3, 1);
		ship.SendMessage("MenuReset");
		Assert.Equal((-24f, 0f), (X("GameOver"), X("Launch")));
		ship.SendMessage("FellDownGoBoom");
		GameCore.score = 9;
		ship.SendMessage("OverRetry");
		Assert.Equal((-24f, 0f), (X("GameOver"), X("Launch")));
		// Retry stores 9 because it beats the 7 already saved, then resets score to 0 and
		// gameState to 3, and puts the ship 60 above the hole.
		Assert.Equal((9, 3, 0f), (PlayerPrefs.GetInt("Traveled"), GameCore.gameState, GameCore.score));
		Assert.Equal(Scenes.blackHole.position.y + 60, ship.transform.position.y, 3);
		ship.SendMessage("HowToPause");
		// HowToPause turns each ExitButtons object to 180 degrees about z, and HowToMain turns
		// them back to 0.
		Assert.All(GameObject.FindGameObjectsWithTag("ExitButtons"), b => Assert.Equal(180, b.transform.eulerAngles.z, 3));
		ship.SendMessage("HowToMain");
		Assert.All(GameObject.FindGameObjectsWithTag("ExitButtons"), b => Assert.Equal(0, b.transform.eulerAngles.z, 3));
		Frames(2);
		GameObject pause = GameObject.Find("Pause");
		pause.SendMessage("PauseMe");
		// While paused, Time.time must not move over five frames, and it must move again after
		// PauseReturn.
		float paused = Time.time;
		Frames(5);
		Assert.Equal(paused, Time.time);
		pause.SendMessage("PauseReturn");
		Frames(5);
		Assert.True(Time.time > paused);
		pause.SendMessage("PauseMe");
		pause.SendMessage("RemoveAds");
		Assert.StartsWith("open http", Application.page.Last());
		GameCore.score = 20;
		ship.SendMessage("QuitGame");
		// Quitting straight from a pause is expected to restore timeScale 1, set gameState 0 and
		// store the best of 20.
		Assert.Equal((1f, 0, 20), (Time.timeScale, GameCore.gameState, PlayerPrefs.GetInt("Traveled")));
	}
}
