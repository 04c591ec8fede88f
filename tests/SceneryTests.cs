/*
 * Drives the scenery scripts frame by frame. These are the tilt and mouse cameras, the segment and
 * well grid, next-set triggers, shader and particle effects, and GameCore's small helpers. The
 * expected positions and values follow from the 1/60 s frame step, and fixed seeds keep random
 * placement repeatable.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SceneryTests
{
	/// <summary>
	/// The view is tagged MainCamera, so scripts that look up the main camera find it 10 units in
	/// front of the origin.
	/// </summary>
	static GameObject Viewer()
	{
		GameObject view = Scenes.Make("View", null, "MainCamera");
		view.AddComponent<Camera>();
		view.transform.position = new Vector3(0, 0, -10);
		return view;
	}

	[Fact]
	public void AcceleratCameraFollowsTheAveragedTiltAndLooksAtItsTarget()
	{
		Clean();
		GameObject target = Scenes.Make("Target");
		target.transform.position = new Vector3(0, 0, 10);
		GameObject view = Scenes.Make("View", null, null, 1, 2);
		view.AddComponent<AcceleratCamera>().camTarget = target.transform;
		Frames(1);
		Input.acceleration = new Vector3(0.5f, 0.2f, 0);
		Frames(1);
		// From one tilted frame to the next, the view moves by (-2, 0.1, 0), so x moves against
		// the tilt's x and y moves with its y.
		Assert.True(view.transform.position == new Vector3(-1, 2.1f, 0));
		Frames(1);
		Assert.True(view.transform.position == new Vector3(-3, 2.2f, 0));
		Assert.True(view.transform.forward == (target.transform.position - view.transform.position).normalized);
	}

	[Fact]
	public void CamerasRiseTurnMoveAndFace()
	{
		Clean();
		GameObject view = Viewer();
		GameObject rise = Scenes.Make("Rise");
		rise.AddComponent<FixedCameraMove>();
		GameObject vert = Scenes.Make("Vert");
		vert.AddComponent<testCameraVert>();
		GameObject target = Scenes.Make("Target", null, null, 5, 0);
		Eclipse eclipse = Scenes.Make("Eclipse").AddComponent<Eclipse>();
		eclipse.targetObj = target;
		GameObject look = Scenes.Make("Look", null, null, 3, 4);
		look.AddComponent<LookRotation>();
		GameObject free = Scenes.Make("Free");
		free.AddComponent<Freecam>();
		Input.SetAxis("Mouse X", 1);
		Frames(6);
		// A Mouse X of 1 held for six frames turns the camera 30 degrees, which is 5 degrees a
		// frame.
		Assert.Equal(30, free.transform.eulerAngles.y, 3);
		Input.SetAxis("Mouse X", 0);
		Input.Press("w");
		Vector3 from = free.transform.position;
		Frames(6);
		// With w held the camera moves forward 10 units a second, so six frames of 1/60 s move it
		// exactly 1 unit.
		Assert.True(free.transform.position - from == free.transform.forward * (10f * 6 / 60));
		Frames(48);
		// After 60 frames in all, one second has passed, and the two risers have reached y 10 and
		// y 6.
		Assert.Equal(10, rise.transform.position.y, 3);
		Assert.Equal(6, vert.transform.position.y, 3);
		// The eclipse sits 3 units from its target on the line toward the viewer, and the look
		// object faces the viewer.
		Assert.True(eclipse.transform.position == target.transform.position + (view.transform.position - target.transform.position).normalized * 3);
		Assert.True(look.transform.forward == (view.transform.position - look.transform.position).normalized);
	}

	[Fact]
	public void SegmentBuilderPlacesSpacedWellsOnItsGrid()
	{
		Clean(3);
		SegmentBuilder builder = Scenes.Make("Segment").AddComponent<SegmentBuilder>();
		builder.debugText = Scenes.Make("Debug").AddComponent<TextMesh>();
		// The grid is three columns at x -5, 0 and 5 and eight rows 5 apart, from y 0 to 35. The
		// three well templates wait at x 100.
		builder.spawnHoriz = new[] { -5, 0, 5 }.Select(x => Scenes.Make("Column", null, null, x, 0).transform).ToArray();
		builder.spawnVert = Enumerable.Range(0, 8).Select(row => Scenes.Make("Row", null, null, 0, row * 5).transform).ToArray();
		builder.gravWells = Enumerable.Range(0, 3).Select(kind => Scenes.Make("Well" + kind, null, "Well", 100, 0)).ToArray();
		Frames(1);
		// The first three objects tagged Well are the templates, so the rest are placed wells.
		GameObject[] wells = GameObject.FindGameObjectsWithTag("Well").Skip(3).ToArray();
		Assert.StartsWith("\nStarted\n HorizLength =  3\n VertLength =  8", builder.debugText.text);
		// Each "dud =" in the debug text marks one placement try, and fewer wells than tries must
		// land.
		int tries = builder.debugText.text.Split("dud =").Length - 1;
		Assert.InRange(wells.Length, 1, tries - 1);
		foreach (GameObject well in wells) {
			// The largest wells keep 9 from any other, whatever kinds were placed before them.
			Assert.All(wells.Where(other => other != well), other => Assert.True(Vector3.Distance(well.transform.position, other.transform.position) >= (well.name == "Well2" ? 9 : 4.5f)));
			// Rows 0 to 35 with 1.25 of play give -1.25 to 36.25, and columns -5 to 5 with 2 of
			// play give -7 to 7.
			Assert.InRange(well.transform.position.y, -1.25f, 36.25f);
			Assert.InRange(well.transform.position.x, -7, 7);
		}
	}

	[Fact]
	public void EnteringANextSetTriggerPlacesTheNextSegmentOnce()
	{
		Clean();
		GameObject trigger = Scenes.Make("Next", null, null, 0, 10);
		trigger.AddComponent<spawnNextSet>().spawnEngine = Scenes.Make("Segment", null, "Segment", 100, 0);
		Scenes.Sphere(trigger, 1, true);
		GameObject ship = Scenes.Make("Ship", null, null, 0, 10);
		ship.AddComponent<Rigidbody>().useGravity = false;
		Scenes.Sphere(ship, 0.5f, false);
		// The ship enters the trigger, leaves it at y 20 and re-enters, yet only one segment is
		// added beside the template.
		Frames(3);
		ship.transform.position = new Vector3(0, 20, 0);
		Frames(3);
		ship.transform.position = new Vector3(0, 10, 0);
		Frames(3);
		GameObject[] segments = GameObject.FindGameObjectsWithTag("Segment");
		Assert.Equal(2, segments.Length);
		Assert.True(segments[1].transform.position == new Vector3(0, 52, 1));
	}

	[Fact]
	public void EffectsPulseScrollWarmUpAndTheHoleSetsTheLine()
	{
		Clean();
		Material tint = new Material();
		tint.SetColor("_TintColor", new Color(1, 1, 1, 1));
		Scenes.Make("Pulse").AddComponent<PulsingLight>().targetMaterial = tint;
		GameObject water = Scenes.Make("Water");
		Renderer waterRenderer = water.AddComponent<Renderer>();
		water.AddComponent<WaterMove>();
		GameObject warm = Scenes.Make("Warm");
		ParticleEmitter particles = warm.AddComponent<ParticleEmitter>();
		warm.AddComponent<particleWarmUp>();
		GameObject hole = Scenes.Make("Hole", null, null, 0, 12.7f);
		hole.AddComponent<AudioSource>();
		hole.AddComponent<DestroyerOfWorlds>();
		Frames(1);
		Assert.Equal(0, tint.GetColor("_TintColor").a);
		Assert.Equal(20, particles.simulated);
		// The hole at y 12.7 sets the line to 12, and at -3.5 it sets -3. The value is cut toward
		// zero, not floored.
		Assert.Equal(12, DestroyerOfWorlds.minYPos);
		float highest = 0;
		// The tint alpha starts at 0, rises to a peak between 0.5 and 0.52, then falls back near 0
		// within 100 frames.
		Assert.True(Until(() => { highest = Mathf.Max(highest, tint.GetColor("_TintColor").a); return highest > 0.4f && tint.GetColor("_TintColor").a < 0.01f; }, 100));
		Assert.InRange(highest, 0.5f, 0.52f);
		Assert.Equal(Time.time * 0.05f % 1, waterRenderer.material.mainTextureOffset.x, 2);
		hole.transform.position = new Vector3(0, -3.5f, 0);
		Frames(1);
		Assert.Equal(-3, DestroyerOfWorlds.minYPos);
	}

	[Fact]
	public void HelpersRoundPickASignAndFindAnUnusedEntry()
	{
		Clean();
		// The sum of 2 for 1.5 and 0.5 rules out rounding both halves up.
		Assert.Equal((3.14f, 3f, 2f), (GameCore.ToFixed(3.14159f, 2), GameCore.ToFixed(3.4f, 0), GameCore.ToFixed(1.5f, 0) + GameCore.ToFixed(0.5f, 0)));
		int[] picks = Enumerable.Range(0, 40).Select(_ => GameCore.DirectDecide(15, 25)).ToArray();
		// Each pick has a size from 15 to 25 and a random sign, so 40 picks show both signs.
		Assert.All(picks, pick => Assert.InRange(System.Math.Abs(pick), 15, 25));
		Assert.Contains(picks, pick => pick < 0);
		Assert.Contains(picks, pick => pick > 0);
		var pool = new UnityScript.Lang.Array();
		Assert.Null(GameCore.FindUnused(pool));
		GameObject used = Scenes.Make("Used"), free = Scenes.Make("Free"), later = Scenes.Make("Later");
		free.active = false;
		later.active = false;
		pool.Push(used);
		Assert.Null(GameCore.FindUnused(pool));
		pool.Push(free);
		pool.Push(later);
		// FindUnused gives null for an empty pool or one with only active entries. Otherwise it
		// gives the first inactive entry in push order.
		Assert.Same(free, GameCore.FindUnused(pool));
	}
}
