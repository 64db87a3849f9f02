/*
 * Check the truck registry: building a truck from database info, showing the purchase rope only in
 * the main menu, removing a truck while keeping the order, and clearing all trucks or all but
 * some.
 */
using System.Collections.Generic;
using Generator;
using UnityEngine;
using Xunit;

public class TrucksTests
{
	/// <summary>
	/// Looks up the truck info by index and creates the truck under the given key, passing the
	/// index on as the id for the callback.
	/// </summary>
	static CarController Make(string key, int index, Vector3 at, CallBackTruckCreated callBack = null)
	{
		GameEntities.TruckInfo info;
		Database.Truck(index, out info);
		return Trucks.Create(key, info, at, Quaternion.identity, callBack, index);
	}

	static void Fresh()
	{
		Engine.Reset();
		Scene.ForgetTrucks();
	}

	[Fact]
	public void CreateBuildsTheTruckFromItsChassisAndBody()
	{
		Fresh();
		CarController created = null;
		int createdId = 0;
		CarController truck = Make("one", 1, new Vector3(3, 0, 4), (c, id) => { created = c; createdId = id; });
		GameEntities.TruckInfo info = truck.TruckInfo;
		Assert.Same(truck, created);
		Assert.Equal(1, createdId);
		Assert.Equal("Truck 1", truck.transform.root.name);
		Assert.Equal(new Vector3(3, 0, 4), truck.transform.parent.position);
		Assert.Same(truck.TruckChassis, truck.TruckBody.transform.parent);
		// The body is placed at the offset stored in the truck info, relative to the chassis it is
		// parented to.
		Assert.Equal(new Vector3(info.bodyPositionX, info.bodyPositionY, info.bodyPositionZ), truck.TruckBody.transform.localPosition);
		Assert.Contains(truck.TruckBody.GetComponent<Collider>(), truck.Colliders);
		Assert.True(truck.purchaseRope.gameObject.activeSelf);
		Assert.Equal(new[] { truck }, Trucks.OrderedTruckList);
		Assert.Same(truck, Trucks.TruckList["one"]);
	}

	[Fact]
	public void PurchaseRopeIsHiddenOutsideTheMainMenu()
	{
		Fresh();
		UiScene.Machine(new GameModeGarage());
		Assert.False(Make("one", 1, Vector3.zero).purchaseRope.gameObject.activeSelf);
	}

	[Fact]
	public void RemoveKeepsTheOrderAndClearsThePlayerTruckWithItsTruck()
	{
		Fresh();
		CarController a = Make("a", 1, Vector3.zero), b = Make("b", 2, Vector3.right * 5), c = Make("c", 3, Vector3.right * 10);
		// A null exception leaves all three trucks in the registry.
		Trucks.ClearAllExcept((CarController)null);
		Assert.Equal(3, Trucks.TruckList.Count);
		Trucks.PlayerTruck = b;
		// Removing the player's truck also clears PlayerTruck, and the remaining trucks keep their
		// order.
		Trucks.Remove("b");
		Assert.Null(Trucks.PlayerTruck);
		Assert.Equal(new[] { a, c }, Trucks.OrderedTruckList);
		Assert.False(Trucks.TruckList.ContainsKey("b"));
		Engine.Frame();
		// The removed truck's object reads as null only after a frame has run.
		Assert.True(b == null);
		Trucks.ClearAll();
		Assert.True(a == null && c == null);
		Assert.Empty(Trucks.OrderedTruckList);
		Assert.Empty(Trucks.TruckList);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClearAllExceptKeepsOnlyTheException(bool asList)
	{
		Fresh();
		CarController a = Make("a", 1, Vector3.zero), b = Make("b", 2, Vector3.right * 5);
		Trucks.PlayerTruck = a;
		if (asList)
			Trucks.ClearAllExcept(new List<CarController> { b });
		else
			Trucks.ClearAllExcept(b);
		Engine.Frame();
		Assert.True(a == null);
		Assert.False(b == null);
		// The player truck was cleared along with its truck, so PlayerTruck is null.
		Assert.Null(Trucks.PlayerTruck);
		Assert.Equal(new[] { b }, Trucks.OrderedTruckList);
		Assert.Equal(new[] { "b" }, Trucks.TruckList.Keys);
	}
}
