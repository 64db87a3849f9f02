/*
 * Ten seconds after Start, creates trucks 1 to 30 from the database, spaced along the diagonal
 * (truck 3 sits at 6,6,6). Five seconds after each one loads, it logs the chassis height above the
 * truck's front as its ride height.
 */
using UnityEngine;

public class CarRideHeight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Delayed.Add(LoadTrucks, 10f,"TEST");
	}
	
	void LogRideHeight(GameObject truck)
	{
		CarController carController = truck.GetComponent<CarController>();
		Debug.Log(carController.TruckBody.name + " : " + (carController.TruckChassis.transform.position.y - carController.TruckFront.transform.position.y)); 
	}
	
	void TruckLoaded(CarController c, int id)
	{
		c.Initialise(false, false, null);
		Delayed.Add(LogRideHeight, c.gameObject, 5f, "TES");
	}
	
	void LoadTrucks()
	{
		for(int i = 1; i < 31; i++)
		{
			GameEntities.TruckInfo truck;
			Database.Truck(i, out truck);
			Generator.Trucks.Create("test" + i, truck, Vector3.one * 2 * i, Quaternion.identity, TruckLoaded, i);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
