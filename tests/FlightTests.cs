/*
 * Drives the ship through launch, free flight, capture by a gravity well, orbit and release. After
 * set numbers of frames it checks GameCore's static fields, the ship's body and transform, and the
 * camera.
 */
using UnityEngine;
using Xunit;
using static Play;

public class FlightTests
{
	[Fact]
	public void StartGameLaunchesTheShipAndTheArrowsRunOneCycle()
	{
		GameObject ship = Scene();
		// Stale values set on purpose, so the tuple check below shows that startGame resets them:
		// score and rescueScore to 0, holeSpeed to 0.05, diffSet to 1, gameState to 3 and
		// isStarting to 1.
		GameCore.score = 9;
		GameCore.rescueScore = 4;
		GameCore.holeSpeed = 0.2f;
		GameCore.diffSet = 4;
		Rigidbody body = ship.GetComponent<Rigidbody>();
		float before = body.velocity.y;
		ship.SendMessage("startGame");
		Transform camera = Camera.main.transform;
		// The camera is expected 30 above the black hole and the ship a further 30 above the
		// camera, so 60 above the hole.
		Assert.Equal(Scenes.blackHole.position.y + 30, camera.position.y, 3);
		Assert.Equal(camera.position.y + 30, ship.transform.position.y, 3);
		Assert.Equal(0, ship.transform.position.z);
		Assert.True(ship.transform.up == Vector3.up);
		Assert.Equal(ship.transform.position.y, GameCore.scoreStart);
		Assert.Equal((0f, 0, 0.05f, 1, 3, 1), (GameCore.score, GameCore.rescueScore, GameCore.holeSpeed, GameCore.diffSet, GameCore.gameState, GameCore.isStarting));
		b arrows = GameObject.Find("Arrows").GetComponent<b>();
		// The launch force moves the ship at the next physics step: 1000 x 0.02 s at mass 1.
		Frames(2);
		Assert.InRange(body.velocity.y - before, 19, 20);
		// After 30 frames in all, the arrows should sit near local y -0.5 with a tint alpha near
		// 0.15, and isStarting should return to 0 within 100 more frames.
		Frames(28);
		Assert.InRange(arrows.arrows.transform.localPosition.y, -0.6f, -0.4f);
		Assert.InRange(arrows.runMat.GetColor("_TintColor").a, 0.12f, 0.18f);
		Assert.True(Until(() => GameCore.isStarting == 0, 100));
	}

	[Fact]
	public void TheShipFliesFreeThenAWellCapturesAndOrbitsIt()
	{
		GameObject ship = Launched();
		GameObject moon = Put("moonPool", Above(ship, 25));
		Frames(3);
		Rigidbody body = ship.GetComponent<Rigidbody>();
		Assert.True(body.useGravity);
		// The ship points along its velocity. Engine pitch is the speed clamped to 10..35 and
		// divided by 25, so a speed of 20 gives 0.8.
		Assert.True(ship.transform.up == body.velocity.normalized);
		Assert.Equal(Mathf.Clamp(body.velocity.magnitude, 10, 35) / 25, ship.GetComponent<AudioSource>().pitch, 2);
		// The distance text is the ship's height above the black hole divided by 10, within 0.6.
		Assert.InRange(float.Parse(Scenes.distance.text) - (ship.transform.position.y - Scenes.blackHole.position.y) / 10, -0.6f, 0.6f);
		GravWell well = In<GravWell>(moon);
		Assert.True(Until(() => GameCore.inOrbit == 1));
		Assert.Same(well.transform, ship.transform.parent);
		Assert.Same(well.gameObject, GameCore.orbitCenter);
		Assert.Equal(2, GameCore.score);
		// exitDistance is expected to be one unit beyond the well's orbitDistance.
		Assert.Equal(well.orbitDistance + 1, GameCore.exitDistance);
		Vector3 caught = ship.transform.position;
		float hole = Scenes.blackHole.position.y;
		Frames(60);
		Assert.False(body.useGravity);
		Assert.True(Vector3.Distance(caught, ship.transform.position) > 1);
		Assert.Equal(well.orbitDistance, Vector3.Distance(ship.transform.position, well.transform.position), 1);
		Transform camera = Camera.main.transform;
		// While orbiting, the camera stays 4 to 6 above the well and the left wall keeps the
		// camera's height.
		Assert.InRange(camera.position.y - well.transform.position.y, 4, 6);
		Assert.Equal(camera.position.y, GameObject.Find("LeftWall").transform.position.y);
		Assert.Equal(2.5f, Scenes.blackHole.position.y - hole, 1);
	}

	[Fact]
	public void DifficultyRisesWithTheScoreInStrictRanges()
	{
		Orbiting();
		// Each tuple is a score with the expected diffSet and holeSpeed. The limits 10, 25, 75 and
		// 150 stay in the lower level, and one point more moves up, for example 25 gives level 2
		// and 26 gives level 3.
		foreach (var (score, level, speed) in new[] { (10f, 1, 0.05f), (11f, 2, 0.1f), (25f, 2, 0.1f), (26f, 3, 0.13f), (75f, 3, 0.13f), (76f, 4, 0.18f), (150f, 4, 0.18f), (151f, 5, 0.23f) }) {
			GameCore.score = score;
			Frames(2);
			Assert.Equal((level, speed), (GameCore.diffSet, GameCore.holeSpeed));
		}
	}

	[Fact]
	public void SpaceShowsTheExitVectorAndItsReleaseLeavesOrbit()
	{
		GameObject moon = Orbiting();
		GameObject ship = Scenes.ship.gameObject;
		GameObject exit = ship.GetComponent<GameCore>().exitVectorObj;
		// Holding space shows the exit vector. Releasing it hides the vector and sets inOrbit to
		// 2, and two frames later the ship is unparented and moving at 20 along its own up axis.
		Input.Press("space");
		Frames(1);
		Assert.True(exit.active);
		Input.Release("space");
		Frames(1);
		Assert.False(exit.active);
		Assert.Equal(2, GameCore.inOrbit);
		Frames(2);
		Assert.Null(ship.transform.parent);
		Vector3 velocity = ship.GetComponent<Rigidbody>().velocity;
		Assert.Equal(20, velocity.magnitude, 2);
		Assert.True(velocity.normalized == ship.transform.up);
		Assert.True(Until(() => GameCore.inOrbit == 0, 20));
		Assert.True(Vector3.Distance(ship.transform.position, moon.transform.position) >= GameCore.exitDistance);
		// A pointer press near the bottom middle of the screen is expected to show the exit
		// vector, just as space does.
		Input.PointerDown(Screen.width / 2, Screen.height - 10);
		Frames(1);
		Assert.True(exit.active);
	}

	[Fact]
	public void ReleasingSpaceBeforeAnyOrbitLeavesTheShipFlyingFree()
	{
		// Even with no orbit, a release sets inOrbit to 2, and it must drop back to 0 within three
		// frames.
		Launched();
		Frames(2);
		Input.Release("space");
		Frames(1);
		Assert.Equal(2, GameCore.inOrbit);
		Assert.True(Until(() => GameCore.inOrbit == 0, 3));
	}

	[Fact]
	public void LeaveOrbitActsOnlyOnce()
	{
		Orbiting();
		GameObject exit = Scenes.ship.gameObject.GetComponent<GameCore>().exitVectorObj;
		Input.Release("space");
		Frames(1);
		Assert.Equal(2, GameCore.inOrbit);
		// The second press and release leaves the exit vector shown, which the test reads as the
		// leave step not running twice.
		Input.Press("space");
		Frames(1);
		Input.Release("space");
		Frames(1);
		Assert.True(exit.active);
	}
}
