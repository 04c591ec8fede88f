using UnityEngine;
using Xunit;
using static Play;

public class FlightTests
{
	[Fact]
	public void GravWellCapturesTheShipFlyingIntoIt()
	{
		GameObject ship = Launched();
		GameObject moon = Put("moonPool", Above(ship, 25));
		GravWell well = In<GravWell>(moon);
		Assert.True(Until(() => GameCore.inOrbit == 1));
		Assert.Same(well.transform, ship.transform.parent);
		Assert.Same(well.gameObject, GameCore.orbitCenter);
		Assert.Equal((int)((well.transform.position.y - GameCore.scoreStart) / 10), GameCore.score);
		Assert.Equal(2, GameCore.score);
		Frames(30);
		Assert.Equal(well.orbitDistance, Vector3.Distance(ship.transform.position, well.transform.position), 1);
	}
}
