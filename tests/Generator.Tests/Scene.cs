static class Scene
{
	/// <summary>
	/// Empties the game's static truck registry of the trucks the last test's scene dropped.
	/// </summary>
	public static void ForgetTrucks()
	{
		Generator.Trucks.TruckList.Clear();
		Generator.Trucks.OrderedTruckList.Clear();
		Generator.Trucks.PlayerTruck = null;
	}
}
