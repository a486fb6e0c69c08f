using UnityEngine;
using Xunit;

public class RideTests : EngineTest
{
	[Fact]
	public void FastestBandSetsTrainBoilerWheelsPitchAndSmoke()
	{
		Ride ride = Ride.Build();
		Host.Frame();
		ride.Drag(340);
		Assert.Equal(0.6f, ride.trainSpeed);
		Assert.Equal(2f, ride.wheels[0].speed);
		Assert.Equal(1.8f, ride.speed.EngineSound.pitch);
		Assert.True(ride.speed.EngineSound.isPlaying);
	}
}
