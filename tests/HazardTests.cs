/*
 * Places each kind of hazard near the ship and checks its effect on the ship and on GameCore's
 * orbit fields. Suns and lava planets push off their own orbiter, rings and mines push, junk and
 * nebulae slow, escape pods rescue, and drifters sink and hide below DestroyerOfWorlds.minYPos.
 * inOrbit is read as 0 free, 1 orbiting and 2 leaving, with 3 set when a mine destroys the orbited
 * planet.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class HazardTests
{
	/// <summary>
	/// Looks the body up again on each call, so each read gives the current velocity.
	/// </summary>
	static Rigidbody Body() => Scenes.ship.gameObject.GetComponent<Rigidbody>();

	[Fact]
	public void ASunPullsCapturesThenPulsesItsOrbiterAway()
	{
		GameObject sun = Orbiting("sunBlu");
		Sun_BlueDwarf_Grav star = In<Sun_BlueDwarf_Grav>(sun);
		Assert.Same(star.gameObject, GameCore.orbitCenter);
		// Within 400 frames of capture the blue dwarf should push the ship to inOrbit 2. It emits
		// its halo once, plays the rebound sound, and leaves its ring grown and fading.
		Assert.True(Until(() => GameCore.inOrbit == 2, 400));
		Assert.Equal(1, star.haloPart.emitted);
		Assert.True(star.audio.isPlaying);
		Assert.Contains(star.reboundSound, star.audio.played);
		Assert.True(star.ringBlast.localScale.x > 1);
		Assert.True(star.ringBlast.renderer.material.GetColor("_TintColor").a < 1);
	}

	[Fact]
	public void AnOrbitedLavaPlanetExplodesPushesTheShipAndResets()
	{
		GameObject planet = Orbiting("planLava");
		LavaPlanet lava = In<LavaPlanet>(planet);
		// The shatter animation starts while the ship orbits. The blast is expected when ShatterP1
		// is 0.7 to 0.75 through, and after it the planet hides and resets: isExploding 0, ring
		// hidden and ShatterP2 back at 0.
		Frames(5);
		Assert.True(lava.planMesh.animation["ShatterP1"].normalizedTime > 0);
		Assert.True(Until(() => lava.isExploding == 1, 60));
		Assert.InRange(lava.planMesh.animation["ShatterP1"].normalizedTime, 0.7f, 0.75f);
		Assert.Equal(1, lava.haloPart.emitted);
		Assert.Contains(lava.explodeSound, lava.audio.played);
		Assert.False(lava.audio.isPlaying);
		Assert.True(Until(() => GameCore.inOrbit == 2, 30));
		Assert.True(Until(() => !lava.gameObject.active, 40));
		Assert.Equal(0, lava.isExploding);
		Assert.False(lava.ringBlast.gameObject.active);
		Assert.Equal(0, lava.planMesh.animation["ShatterP2"].normalizedTime);
	}

	[Fact]
	public void ARingPulsesAndPushesAwayAShipThatTouchesIt()
	{
		// Builds the scene by hand: a camera at z -30, a ring with a sphere of radius 2, and a
		// ship at x 1, y 0 climbing at 4. Setting inOrbit 2 and orbitCenter to the ring makes the
		// ship this ring's own orbiter.
		Clean();
		GameObject view = Scenes.Make("View", null, "MainCamera");
		view.AddComponent<Camera>();
		view.transform.position = new Vector3(0, 0, -30);
		GameObject ringObject = Scenes.Make("Ring");
		RingExpansion ring = ringObject.AddComponent<RingExpansion>();
		ringObject.AddComponent<Renderer>();
		Scenes.Sphere(ringObject, 2, true);
		ring.haloPart = Scenes.Make("Halo", ringObject).AddComponent<ParticleEmitter>();
		GameObject ship = Scenes.Make("Ship", null, null, 1, 0);
		Rigidbody body = ship.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(0, 4, 0);
		Scenes.Sphere(ship, 0.5f, false);
		GameCore.inOrbit = 2;
		GameCore.orbitCenter = ringObject;
		Assert.True(Until(() => GameCore.inOrbit == 0, 10));
		Frames(3);
		// The push is expected along +x at more than 20. The halo then fires once within 70
		// frames, and after ten more frames the ring has grown past 1.1 and faded.
		Assert.True(body.velocity.x > 20);
		Assert.True(Until(() => ring.haloPart.emitted == 1, 70));
		Frames(10);
		Assert.True(ringObject.transform.localScale.x > 1.1f);
		Assert.True(ringObject.GetComponent<Renderer>().material.GetColor("_TintColor").a < 1);
	}

	[Fact]
	public void OnlyAFreeShipOrTheirOwnOrbiterIsPushed()
	{
		// A sun 5 to the right, a broken lava planet 5 to the left and a ring 4 below all act for
		// 150 frames. None of them is the orbit center, so the ship must stay at inOrbit 1 while
		// each still pulses.
		GameObject moon = Orbiting();
		Vector3 at = moon.transform.position;
		Sun_BlueDwarf_Grav star = In<Sun_BlueDwarf_Grav>(Put("sunBlu", at + new Vector3(5, 0, 0)));
		GameObject lava = Put("planLava", at + new Vector3(-5, 0, 0));
		lava.SendMessage("BreakMe");
		RingExpansion ring = Scenes.Make("Ring", null, null, at.x, at.y - 4).AddComponent<RingExpansion>();
		ring.gameObject.AddComponent<Renderer>();
		Scenes.Sphere(ring.gameObject, 3, true);
		ring.haloPart = Scenes.Make("Halo", ring.gameObject).AddComponent<ParticleEmitter>();
		Frames(150);
		Assert.Equal(1, GameCore.inOrbit);
		Assert.Equal(1, star.haloPart.emitted);
		Assert.True(ring.haloPart.emitted > 0);
	}

	[Fact]
	public void AMineBlowsUpTheOrbitedPlanetAndTheShipIsPushedAway()
	{
		GameObject moon = Orbiting();
		// The mine sits 4 to the right of the orbited moon. Within 200 frames inOrbit becomes 3,
		// both mine particles fire once, the broken moon appears with Blow at speed 0.05, and the
		// ship then leaves at least exitDistance away.
		GameObject mineObject = Put("minePool", moon.transform.position + new Vector3(4, 0, 0));
		SpaceMine mine = mineObject.GetComponent<SpaceMine>();
		Assert.True(Until(() => GameCore.inOrbit == 3, 200));
		Assert.Equal((1, 1), (mine.explodParticle.emitted, mine.ringBlast.emitted));
		Assert.Contains(mine.explodeSound, mineObject.audio.played);
		Assert.False(mine.targetObj.active);
		GameObject broken = Copies("brokeM")[0];
		Assert.True(broken.active);
		Assert.Equal(0.05f, broken.animation["Blow"].normalizedSpeed);
		Assert.False(moon.GetComponent<GravitySuicide>().gravMesh.gameObject.active);
		Assert.True(Until(() => GameCore.inOrbit == 0, 30));
		Assert.False(moon.active);
		Assert.True(Vector3.Distance(Scenes.ship.position, moon.transform.position) >= GameCore.exitDistance);
	}

	[Fact]
	public void AMinePushesAFreeShipAwayThenDoesNothingAndPulsesAndSinks()
	{
		GameObject ship = Launched();
		// This mine is 60 above the ship and 10 to the left, so the near mine's blast leaves it
		// for the pulse check later.
		GameObject far = Put("minePool", new Vector3(-10, ship.transform.position.y + 60, 0));
		Body().velocity = new Vector3(0, 10, 0);
		SpaceMine mine = Put("minePool", Above(ship, 6)).GetComponent<SpaceMine>();
		Assert.True(Until(() => !mine.targetObj.active, 30));
		Assert.Equal(1, mine.explodParticle.emitted);
		Frames(2);
		// The blast turns the ship's climb of 10 into a fall of about 30.
		Assert.InRange(Body().velocity.y, -31, -29);
		Assert.Equal(0, GameCore.inOrbit);
		// Parking the ship still on the spent mine for ten frames must not raise its emission
		// count, so a mine blows only once.
		Body().velocity = Vector3.zero;
		ship.transform.position = mine.transform.position;
		Frames(10);
		Assert.Equal(1, mine.explodParticle.emitted);
		SpaceMine pulsing = far.GetComponent<SpaceMine>();
		// The far mine's ring pulses within 200 frames. Over the next 31 frames its sound starts
		// and it sinks between 1.2 and 1.35.
		Assert.True(Until(() => pulsing.ringParticle.emitted == 1, 200));
		float y = far.transform.position.y;
		Assert.False(far.audio.isPlaying);
		Frames(31);
		Assert.True(far.audio.isPlaying);
		Assert.InRange(far.transform.position.y, y - 1.35f, y - 1.2f);
	}

	[Fact]
	public void LightJunkSlowsTheShipChinksAndHides()
	{
		GameObject ship = Launched();
		GameObject chunk = Put("chunkPool", Above(ship, 6));
		int effects = Effects();
		float before = 0;
		// Records the speed on each frame while the chunk is still active, so before holds the
		// last speed ahead of the hit. The hit should divide it by 1.5, minus up to 0.5, so 15
		// becomes 9.5 to 10.
		Assert.True(Until(() => { if (chunk.active) before = Body().velocity.y; return !chunk.active; }, 30));
		Assert.InRange(Body().velocity.y, before / 1.5f - 0.5f, before / 1.5f);
		Assert.Contains(chunk.GetComponent<LightJunk>().chinkSound, ship.audio.played);
		Assert.Equal(effects + 1, Effects());
		Assert.False(chunk.GetComponent<LightJunk>().targetObj.active);
	}

	[Fact]
	public void NebulaSlowsOncePerEntryAndSpaceJunkSoundsAtTheContact()
	{
		GameObject ship = Launched();
		Put("nebPool", Above(ship, 8));
		float before = Body().velocity.y, slowed = before;
		// Stops on the first frame where the speed falls below half of the previous frame's. That
		// drop should be a division by 2.5, minus up to 0.5, so 20 becomes 7.5 to 8.
		Assert.True(Until(() => { before = slowed; slowed = Body().velocity.y; return slowed < before / 2; }, 30));
		Assert.InRange(slowed, before / 2.5f - 0.5f, before / 2.5f);
		Frames(5);
		// Five more frames inside the nebula take at most 2 more off, which shows it slows only
		// once per entry.
		Assert.InRange(Body().velocity.y, slowed - 2, slowed);
		GameObject satellite = Put("satPool", Above(ship, 4));
		int effects = Effects();
		// Touching the satellite should add one Effect-tagged object, placed within 1.01 of the
		// satellite and 1.5 of the ship.
		Assert.True(Until(() => Effects() == effects + 1, 30));
		Assert.True(satellite.audio.isPlaying);
		GameObject effect = GameObject.FindGameObjectsWithTag("Effect").Last();
		Assert.True(Vector3.Distance(effect.transform.position, satellite.transform.position) <= 1.01f);
		Assert.True(Vector3.Distance(effect.transform.position, ship.transform.position) <= 1.5f);
	}

	[Fact]
	public void DriftersSinkAndHideBelowTheLineAndSpinnersTurn()
	{
		Scene();
		// Everything placed half a unit above minYPos, so the sinkers cross it soon after the
		// first frames.
		float line = DestroyerOfWorlds.minYPos + 0.5f;
		GameObject[] sinking = { Put("chunkPool", new Vector3(-9, line, 0)), Put("nebPool", new Vector3(-5, line, 0)), Put("escapePool", new Vector3(-1, line, 0)), Put("minePool", new Vector3(3, line, 0)) };
		// The satellite is placed 199.9 below the camera, a test the test expects to hide it.
		GameObject satellite = Put("satPool", new Vector3(9, Camera.main.transform.position.y - 199.9f, 0));
		GameObject monolith = Put("twoOnePool", new Vector3(-9, line - 3, 0)).GetComponent<SpaceJunk>().targetObj;
		GameObject tardis = Put("tardisPool", new Vector3(9, line + 40, 0)).GetComponent<SpaceJunk>().targetObj;
		GameObject planet = Put("moonPool", new Vector3(0, line + 60, 0));
		Frames(2);
		float tardisTurn = tardis.transform.eulerAngles.z;
		Frames(30);
		// Over 30 frames the tardis's z angle should fall by 85 to 95 degrees. Adding 360 before
		// the modulo handles a wrap, as 10 to 280 still gives 90.
		Assert.InRange((tardisTurn - tardis.transform.eulerAngles.z + 360) % 360, 85, 95);
		Assert.InRange(In<PlanetRotate>(planet).transform.eulerAngles.z, 1, 359);
		Assert.True(Until(() => !sinking.Any(o => o.active) && !satellite.active && !monolith.active, 200));
		Assert.True(tardis.active);
		// The tardis, 40 above the line, stays shown, and the monolith spins at 100 about z.
		Assert.True(monolith.GetComponent<Rigidbody>().angularVelocity == Vector3.forward * 100);
		GameObject asteroid = Put("asterPool", new Vector3(0, line + 60, 0)).GetComponent<SpaceJunk>().targetObj;
		Frames(2);
		Assert.True(asteroid.GetComponent<Rigidbody>().angularVelocity.magnitude > 0);
	}

	[Fact]
	public void AnEscapePodRescuesOnce()
	{
		GameObject ship = Launched();
		GameObject pod = Put("escapePool", Above(ship, 6));
		int effects = Effects();
		Assert.True(Until(() => GameCore.rescueScore == 1, 30));
		Frames(10);
		// Ten more frames on the pod must not add a second rescue.
		Assert.Equal(1, GameCore.rescueScore);
		Assert.False(pod.active);
		Assert.Equal(effects + 1, Effects());
	}

	[Fact]
	public void BreakMeFreesTheOrbitingShipAndShowsTheBrokenPlanet()
	{
		GameObject moon = Orbiting();
		// BreakMe acts at once, with no frames run. It frees the ship to inOrbit 2, unparents it,
		// and shows the broken moon at the mesh's spot with Break at speed 0.05.
		moon.SendMessage("BreakMe");
		Assert.Equal(2, GameCore.inOrbit);
		Assert.Null(Scenes.ship.parent);
		GameObject broken = Copies("brokeM")[0];
		Assert.True(broken.active);
		Assert.True(broken.transform.position == moon.GetComponent<GravitySuicide>().gravMesh.position);
		Assert.Equal(0.05f, broken.animation["Break"].normalizedSpeed);
		Assert.False(moon.GetComponent<GravitySuicide>().gravMesh.gameObject.active);
	}

	[Fact]
	public void BrokenSunsAndLavaShowTheirEffectsAndPlanetsBelowTheLineHide()
	{
		Scene();
		float line = DestroyerOfWorlds.minYPos;
		int effects = Effects();
		// A broken sun adds its effect object at once.
		Put("sunBlu", new Vector3(-5, line + 50, 0)).SendMessage("BreakMe");
		Assert.Equal(effects + 1, Effects());
		GameObject lavaPlanet = Put("planLava", new Vector3(5, line + 50, 0));
		lavaPlanet.SendMessage("BreakMe");
		LavaPlanet lava = In<LavaPlanet>(lavaPlanet);
		Assert.Equal((1, 1, 0.05f), (lava.isExploding, lava.haloPart.emitted, lava.planMesh.animation["Breakup"].normalizedSpeed));
		GameObject moon = Put("moonPool", new Vector3(0, line - 4.5f, 0));
		lavaPlanet.transform.position = new Vector3(5, line - 5.5f, 0);
		// After one frame, the lava planet 5.5 below the line is expected to hide and reset
		// isExploding, while the moon 4.5 below stays shown until it hides within 20 frames.
		Frames(1);
		Assert.True(moon.active);
		Assert.False(lavaPlanet.active);
		Assert.Equal(0, lava.isExploding);
		Assert.True(Until(() => !moon.active, 20));
	}
}
