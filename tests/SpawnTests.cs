/*
 * Checks the spawner: planets from 17 pools fill rows 15 apart across changing lanes, and junk
 * from 14 pools arrives on a delay. Each spawn takes the first inactive copy of a pool, and
 * nothing is placed when no copy is free. It also checks JunkSpawn's height and that a lava
 * planet's loop follows the sound setting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SpawnTests
{
	static readonly string[] planets = { "moonPool", "moonBluePool", "moonRustPool", "moonVioPool", "planBluGas", "planBlu", "planEarth", "planJup", "planLava", "planMar", "planOdd", "planSand", "sunBlu", "sunBrown", "sunDarkBlu", "sunRed", "sunYellow" };
	static readonly string[] junk = { "minePool", "chunkPool", "keyPool", "smallPool", "ballPool", "flatPool", "satPool", "satPoolTwo", "escapePool", "GrCube", "twoOnePool", "asterPool", "nebPool", "tardisPool" };

	/// <summary>
	/// Gathers every active copy across the given pools.
	/// </summary>
	static GameObject[] Active(string[] pools) => pools.SelectMany(Copies).Where(c => c.active).ToArray();

	[Fact]
	public void PlanetsGoInChangingLanesAndJunkComesEveryDelay()
	{
		Clean();
		Scenes.Game();
		Frames(2);
		GameObject first = Assert.Single(Active(junk));
		// The first junk piece appears about 50 above the camera and within 5.5 of the centre.
		Assert.Equal(Camera.main.transform.position.y + 50, first.transform.position.y, 0);
		Assert.InRange(first.transform.position.x, -5.5f, 5.5f);
		Frames(20);
		int lastLane = -1;
		foreach (GameObject planet in Active(planets).OrderBy(p => p.transform.position.y)) {
			Vector3 at = planet.transform.position;
			// Jitter is the offset from the nearest multiple of 15. For y 31, jitter is 1 and the
			// row is 30; the same jitter shifts x.
			float jitter = at.y - (float)Math.Round(at.y / 15) * 15;
			Assert.InRange(jitter, -1, 1.1f);
			// With jitter removed, x of -5.5, 0 or 5.5 gives lanes 0, 1 and 2, and no two planets
			// in a row share a lane.
			float lane = (at.x - jitter + 5.5f) / 5.5f;
			Assert.Equal(Math.Round(lane), lane, 3);
			Assert.NotEqual(lastLane, (int)Math.Round(lane));
			lastLane = (int)Math.Round(lane);
		}
		Assert.InRange(Active(planets).Length, 11, 12);
		// The second junk piece comes at about two seconds.
		Assert.True(Until(() => Active(junk).Length == 2, 200));
		Assert.InRange(Time.time, 2, 2.1f);
	}

	[Fact]
	public void SpawnsTakeTheFirstFreeCopyAndNoneWhenAllAreInUse()
	{
		Clean();
		Scenes.Game();
		Frames(1);
		Vector3 away = new Vector3(-100, 0, 0);
		// One copy of each junk pool and every planet copy are taken out far away. After 20 frames
		// exactly one junk pool gives out its second copy, none give a third, and no planet is
		// moved.
		foreach (string pool in junk)
			Put(pool, away);
		foreach (GameObject copy in planets.SelectMany(Copies)) {
			copy.SetActiveRecursively(true);
			copy.transform.position = away;
		}
		Frames(20);
		Assert.Single(junk.Select(pool => Copies(pool)[1]).Where(c => c.active));
		Assert.All(junk.Select(pool => Copies(pool)[2]), c => Assert.False(c.active));
		Assert.All(planets.SelectMany(Copies), c => Assert.True(c.transform.position == away));
	}

	[Fact]
	public void JunkSpawnPlacesJunkTwentyAboveTheCamera()
	{
		Clean();
		Scenes.Game();
		Scenes.Make("Spawner").AddComponent<JunkSpawn>();
		Frames(1);
		GameObject placed = Assert.Single(Active(junk));
		Assert.Equal(Camera.main.transform.position.y + 20, placed.transform.position.y);
		Assert.Single(Active(planets));
	}

	[Fact]
	public void ALavaPlanetsLoopPlaysOnlyWhileSoundIsOn()
	{
		Clean();
		Scenes.Game();
		Frames(20);
		LavaPlanet lava = In<LavaPlanet>(Copies("planLava").First(c => c.active));
		Assert.True(lava.audio.isPlaying);
		Scenes.ship.gameObject.SendMessage("SoundSwitch");
		lava.audio.Play();
		Frames(2);
		// After sound is switched off, even a forced Play is stopped within two frames.
		Assert.False(lava.audio.isPlaying);
	}
}
