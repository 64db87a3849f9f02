/*
 * Callback signatures for a newly created truck with its id, and a created object.
 */
using UnityEngine;

public delegate void CallBackTruckCreated(CarController truck, int id);

public delegate void CallBackObjectCreated(GameObject obj);
