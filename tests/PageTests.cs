/*
 * Checks the game's calls to its host page. The loading scene sends an init call on its first
 * frame, creates GameCore and hides its own camera about five seconds later. A login string fills
 * GameCore's user statics, and quitting submits the score. Each test starts from Play's cleared
 * statics.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PageTests
{
	[Fact]
	public void LoadingInitsThePageLoadsTheGameAndHidesItsCameraFiveSecondsLater()
	{
		Clean();
		Scenes.Loading();
		GameObject loadCamera = GameObject.Find("LoadCamera");
		Frames(1);
		Assert.Equal("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('GameCore', 'OnKongregateAPILoaded');};", Application.page[0]);
		Assert.NotNull(GameObject.Find("GameCore"));
		// At 1/60 s a frame, 296 frames is just under five seconds, so the camera still shows; ten
		// more frames pass the mark.
		Frames(295);
		Assert.True(loadCamera.active);
		Frames(10);
		Assert.False(loadCamera.active);
	}

	[Fact]
	public void ThePageLoginIsTakenAndTheScoreSentAtQuit()
	{
		GameObject ship = Scene();
		Assert.StartsWith("kongregate.services.addEventListener('login'", Application.page.Last());
		// The login text splits on '|' into id 42, name "pilot" and token "token".
		ship.SendMessage("OnKongregateAPILoaded", "42|pilot|token");
		Assert.Equal((true, 42, "pilot", "token"), (GameCore.isKongregate, GameCore.userId, GameCore.userName, GameCore.gameAuthToken));
		GameCore.score = 3.5f;
		ship.SendMessage("QuitGame");
		Assert.Equal("kongregate.stats.submit(\"Score\", 3.5)", Application.page.Last());
	}

	[Fact]
	public void LoginListenerOnlyWithoutAUserAndAnIdThatIsNoNumberThrows()
	{
		Clean();
		// A nonzero user id set before the scene starts means no login listener is registered, and
		// quitting sends nothing while isKongregate is false.
		GameCore.userId = 7;
		Scenes.Game();
		Frames(2);
		Assert.Empty(Application.page);
		Scenes.ship.gameObject.SendMessage("QuitGame");
		Assert.Empty(Application.page);
		var printed = new StringWriter();
		TextWriter console = System.Console.Out;
		// The console is swapped out so the exception the message handler prints can be read back.
		System.Console.SetOut(printed);
		Scenes.ship.gameObject.SendMessage("OnKongregateAPILoaded", "pilot|x|y");
		System.Console.SetOut(console);
		Assert.StartsWith("FormatException", printed.ToString());
		// The id keeps 7 because "pilot" fails to parse, but isKongregate is already true, so the
		// flag is set before parsing.
		Assert.Equal(7, GameCore.userId);
		Assert.True(GameCore.isKongregate);
	}
}
