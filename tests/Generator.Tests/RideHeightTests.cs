/*
 * Drive the ride-height probe on the engine clock: by about ten seconds it has spawned thirty
 * trucks, and five seconds later each truck logs one height line.
 */
using System.Collections.Generic;
using System.Globalization;
using Generator;
using UnityEngine;
using Xunit;

public class RideHeightTests
{
	[Fact]
	public void TrucksOneToThirtyLogTheirRideHeightFiveSecondsAfterSetUp()
	{
		Engine.Reset();
		Scene.ForgetTrucks();
		UiScene.Machine(null);
		new GameObject("RideHeight").AddComponent<CarRideHeight>();
		Engine.Run(9.9f);
		Assert.Empty(Trucks.OrderedTruckList);
		Engine.Run(0.2f);
		Assert.Equal(30, Trucks.OrderedTruckList.Count);
		Assert.Equal("Truck 30", Trucks.TruckList["test30"].transform.root.name);
		Engine.Run(4.8f);
		Assert.DoesNotContain(Engine.Log, l => l.Contains("(Clone) : "));
		Engine.Run(0.2f);
		List<string> heights = Engine.Log.FindAll(l => l.Contains("(Clone) : "));
		Assert.Equal(30, heights.Count);
		Assert.StartsWith("body_monster(Clone) : ", heights[0]);
		// The first truck's height is 0.8 and the second's is 0.45. Both are parsed with the
		// invariant culture so the decimal point reads the same under any locale.
		Assert.Equal(0.8f, float.Parse(heights[0].Split(" : ")[1], CultureInfo.InvariantCulture), 3);
		Assert.Equal(0.45f, float.Parse(heights[1].Split(" : ")[1], CultureInfo.InvariantCulture), 3);
	}
}
