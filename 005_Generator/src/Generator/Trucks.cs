/*
 * Keeps a registry of spawned trucks, each a CarController, both by string key in a dictionary and
 * in creation order in a list, plus an optional player truck reference. Create builds a truck from
 * a chassis prefab and a body prefab, places it, registers it in both collections and then runs
 * the callback. Removal calls DeInitialise, destroys the truck's objects and drops it from both
 * collections, clearing the player reference when that truck goes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Generator
{
	internal static class Trucks
	{
		static bool allowUpdate = false;
		static List<CarController> orderedTruckList = new List<CarController>();
		static Dictionary<string, CarController> trucks = new Dictionary<string, CarController>();
		static CarController playerTruck = null;
		
		public static CarController PlayerTruck
		{
			set{
				playerTruck = value;
			}
			
			get{
				return playerTruck;
			}
		}
		
		public static Dictionary<string, CarController> TruckList
		{
			set{
				trucks = value;
			}
			
			get{
				return trucks;
			}
		}
		
		public static List<CarController> OrderedTruckList{
			
			get{
				return orderedTruckList;
			}
		}
		
		public static bool AllowUpdate
		{
			set{
				allowUpdate = value;
			}
			
			get{
				return allowUpdate;
			}
		}
		
		public static void CheckAndRemove( string key )
		{
			// Dictionary.ContainsKey throws on a null key, so this guard lets callers pass null or
			// empty keys without error.
			if( string.IsNullOrEmpty( key ) ){
				return;
			}
			
			if( trucks.ContainsKey( key ) )
			{
				Trucks.Remove( key );
			}
		}
		
		public static void Remove( string truck )
		{
			if( trucks.ContainsKey( truck ) )
			{
				if( trucks[truck] == playerTruck ){
					playerTruck = null;
				}
				
				// Destroy is deferred until after the current update, so trucks[truck] still
				// resolves for the list removal below.
				trucks[truck].DeInitialise();
				// transform.root is the topmost ancestor, so anything the truck sits under is
				// destroyed with it.
				UnityEngine.Object.Destroy( trucks[truck].transform.root.gameObject );
				orderedTruckList.Remove( trucks[truck] );
				trucks.Remove( truck );
			}
		}
		
		public static void UnParent( )
		{
			// Unity's bool conversion is false both for null and for destroyed objects.
			if( PlayerTruck )
			{
				PlayerTruck.transform.parent.parent = null;
			}
		}
		
		public static void ClearAllExcept( List<CarController> exceptions )
		{
			// Keys are gathered first because removing from the dictionary while enumerating Keys
			// throws.
			List<string> keysToRemove = new List<string>( );
			
			foreach( string key in trucks.Keys ){
				if( !exceptions.Contains( trucks[key] ) )
				{
					if( playerTruck == trucks[key] ){
						playerTruck = null;
					}
					
					orderedTruckList.Remove( trucks[key] );
					trucks[key].DeInitialise();
					UnityEngine.Object.Destroy( trucks[key].transform.root.gameObject );
					keysToRemove.Add( key );
				}
			}
				
			foreach( string key in keysToRemove ){
				trucks.Remove( key );
			}
		}
		
		public static void ClearAll( )
		{
			foreach( string key in trucks.Keys ){
				trucks[key].DeInitialise();
				UnityEngine.Object.DestroyImmediate( trucks[key].transform.root.gameObject );
			}
			
			// The collections are emptied and then replaced, so code that kept the old TruckList
			// or OrderedTruckList reference sees an empty collection, not the new one.
			trucks.Clear( );
			orderedTruckList.Clear( );
			trucks = new Dictionary<string, CarController>( );
			orderedTruckList = new List<CarController>( );
			playerTruck = null;
		}
		
		public static void ClearAllExcept( CarController exception )
		{
			List<string> keysToRemove = new List<string>( );
			
			foreach( string key in trucks.Keys ){
				// With a null exception, nothing is removed at all.
				if( exception != null && trucks[key] != exception )
				{
					if( playerTruck == trucks[key] ){
						playerTruck = null;
					}
					
					trucks[key].DeInitialise();
                    orderedTruckList.Remove(trucks[key]);
					// Unlike the other clears, this destroys the controller's direct parent at
					// once rather than its root.
					UnityEngine.Object.DestroyImmediate( trucks[key].transform.parent.gameObject );
					keysToRemove.Add( key );
				}
			}
			
			foreach( string key in keysToRemove ){
				trucks.Remove( key );
			}
		}
		
		public static CarController Create( string key, GameEntities.TruckInfo truck, Vector3 position, Quaternion rotation, CallBackTruckCreated callBack, int id )
		{
			GameObject presetTruck = UnityEngine.Object.Instantiate( Resources.Load( "Assets/Trucks/Chassis/"+truck.chassis ) ) as GameObject;
			GameObject presetBody = UnityEngine.Object.Instantiate( Resources.Load( "Assets/Trucks/"+truck.body ) ) as GameObject;
			CarController carController = presetTruck.GetComponentInChildren< CarController >( );
			TruckBody body = presetBody.GetComponentInChildren< TruckBody >( );
			carController.UpdateSuspension( );
			
			presetTruck.name = truck.displayName;
			
			// The purchase rope stays active when there is no instance or no mode, or when the
			// mode's name is GameModeMainMenu.
			if( GameModeMachine.Instance != null && GameModeMachine.Instance.Mode != null && GameModeMachine.Instance.Mode.ToString( ) != "GameModeMainMenu" ) 
			{
				carController.purchaseRope.gameObject.SetActive( false );
			}
			
			carController.TruckBody = body;
			carController.TruckInfo = truck;
			// The body is attached under the chassis before its offset and rotation from TruckInfo
			// are applied, so those values are relative to the chassis.
			presetBody.transform.parent = carController.TruckChassis.transform;
			presetBody.transform.localPosition = new Vector3( truck.bodyPositionX, truck.bodyPositionY, truck.bodyPositionZ );
			presetBody.transform.localRotation = Quaternion.Euler( truck.bodyRotationX, truck.bodyRotationY, truck.bodyRotationZ );
			
			carController.transform.parent.transform.position = position;
			carController.transform.parent.rotation = rotation;

			// A duplicate key makes Dictionary.Add throw before the list add and the callback.
			Trucks.TruckList.Add( key, carController );
			Trucks.OrderedTruckList.Add( carController );
            carController.Colliders = carController.transform.parent.GetComponentsInChildren<Collider>();
			
			if( callBack != null ){
				// The callback runs last, so it already finds the truck in TruckList and
				// OrderedTruckList.
				callBack( carController, id );
            }

			return carController;
		}
	}
}
