/*
 * Loads prefabs from Resources (path prefixed with "Assets/"), instantiates them under a parent
 * and names them. Each object is either scheduled for destruction after a lifetime or kept in a
 * static map keyed by a type string, wrapped in an ObjectContainer that records its placement and
 * timing. ClearAllFromType later destroys the kept objects by that type. Global.ManualUpdate
 * forwards one manual tick to Timers and then to Cameras.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Generator;

public class ObjectContainer
{
	public ObjectContainer( string type, Transform parent, Vector3 position, Quaternion rotation, CallBackObjectCreated callback, string name, int id )
	{
		this.type = type;
		this.parent = parent;
		this.position = position;
		this.rotation = rotation;
		this.name = name;
		this.id = id;
		this.callback = callback;
		// invokeTime is game time in seconds from Time.time, while creationTime is wall-clock
		// time, so the two drift apart when the game is paused or time-scaled.
		this.invokeTime = Time.time;
		this.creationTime = DateTime.Now;
	}
	
	public Vector3 position;
	public Quaternion rotation;
	public float invokeTime;
	public DateTime creationTime;
	public string name;
	public int id;
	
	public Transform parent;
	public string owner;
	public GameObject obj;
	public CallBackObjectCreated callback;
	public string type = "";
	public bool created = false;
}

namespace Generator
{
    internal static class Global
    {
        public static void ManualUpdate()
        {
			Timers.ManualUpdate();
			Cameras.ManualUpdate();
        }
		
    }
	
	public static class Objects
	{
		static bool allowUpdate = false;
		static SD.Tools.Algorithmia.GeneralDataStructures.MultiValueDictionary<string,ObjectContainer> objectContainers = new SD.Tools.Algorithmia.GeneralDataStructures.MultiValueDictionary<string, ObjectContainer>( );
		static int objectNameCount = 0;

		public static string GetUniqueName()
		{
			// Keys of the container are categories, so this only skips a name that is also a
			// category; the counter moves on after each name given.
			while( objectContainers.ContainsKey("object"+objectNameCount) ) {
				objectNameCount++;	
			}
			
			// Post-increment returns the current number and then moves on, so successive calls
			// give "object0", "object1" and so on.
			return "object"+objectNameCount++;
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
		
		/// <summary>
		/// Destroys every tracked object of the type and forgets that type; other types stay.
		/// </summary>
		public static void ClearAllFromType( string type )
		{
			foreach( ObjectContainer c in objectContainers.GetValues( type, true ) )
			{
				// DestroyImmediate removes the object at once rather than at the end of the frame.
				UnityEngine.Object.DestroyImmediate( c.obj.gameObject );
				c.obj = null;
				c.parent = null;
			}
			
			objectContainers.Remove( type );
		}
		
		static void Add( string type, ObjectContainer o )
		{
			objectContainers.Add( type, o );
		}
		
		public static GameObject CreateImmediate( string type, string path, Transform parent, Vector3 position, Quaternion rotation, float life )
		{
			return CreateImmediate( GetUniqueName(), type, path, parent, position, rotation, life );
		}
		
		public static GameObject CreateImmediate( string name, string type, string path, Transform parent, Vector3 position, Quaternion rotation )
		{
			return CreateImmediate(name, type, path, parent, position, rotation, 0.0f );
		}
		
		public static GameObject CreateImmediate( string name, string type, string path, Transform parent, Vector3 position, Quaternion rotation, float life )
		{
			GameObject obj = null;
			try
			{
				// If the prefab fails to load or isn't a GameObject, this line or the next throws;
				// the catch logs it with the path and the method returns null.
				obj = UnityEngine.Object.Instantiate( Resources.Load("Assets/"+path) ) as GameObject;
				obj.transform.parent = parent;
				// Position is applied in the parent's local space, but rotation in world space.
				obj.transform.localPosition = position;
				obj.transform.rotation = rotation;
				obj.name = name;
				// Only a life of exactly zero keeps the object tracked. For example, a life of 2.5
				// schedules destruction about 2.5 seconds later and never adds the object to the
				// map, so ClearAllFromType won't see it.
				if( life != 0.0f )
				{
					UnityEngine.Object.Destroy( obj, life );
				}
				else
				{
					ObjectContainer objCont = new ObjectContainer( type, parent, position, rotation, null, name, 0 );
					objCont.obj = obj;
					objectContainers.Add( type, objCont );
				}
			}
			catch( Exception e )
			{
				Debug.LogException( new Exception( string.Format("Unable to load prefab {0} due to: {1}", path, e.Message) ) );
			}
			
			return obj;
		}
	}
}
