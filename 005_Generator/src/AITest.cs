/*
 * Runs repeated AI-only drag runs on the scene's Level to time them. Start loads up to two trucks
 * through LoadTruck, which asks Generator.Trucks to build one and calls back into TruckLoaded.
 * TruckLoaded places the truck at its drag start, gives it AI input and hooks its racing line to
 * CheckpointPlayer for id 0 or CheckpointCompetitor for any other id. Each finish, or a crash
 * turned into a synthetic finish node, updates the running time totals, removes the truck and
 * queues LoadTruck again for the same id, so runs repeat until the scene ends. The competitor's
 * split times are averaged and appended to a per-level text file that stays open until OnDestroy.
 */
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;
using Shared;
using InternalEntities;
using Shared.Extensions;

public class AITest : MonoBehaviour
{
	/// <summary>
	/// Returns the first active GameObject whose name contains the given text, or null when none
	/// does; it scans every object on each call.
	/// </summary>
	public GameObject Get(string name)
	{
		GameObject[] objects = (GameObject[]) FindObjectsOfType(typeof(GameObject));
		foreach(GameObject gameObject in objects)
		{
			if(gameObject.name.Contains(name))
				return gameObject;
		}
		return null;
	}
	public int vehicles = 2;
	public float powerMultiplier = 1.7f; 
	/// <summary>
	/// Truck database ids, indexed by a chassis counter's Value in LoadTruck when randomTrucks is
	/// off.
	/// </summary>
	private int[] trucks = {1};
	public int chassisLevel = 0;
	public float timeScale = 1;
	public bool randomTrucks;
	
	private Level level;
	/// <summary>
	/// Chassis counters for each slot; Start sets both to chassisLevel, and each calls Next after
	/// every third finish of its slot.
	/// </summary>
	private lint lPlayer = new lint(0,0);
	private lint lCompetitor = new lint(0,0);
	public float throttle = 1f;
	private float allTimeCompetitor = 0;
	private float startTimeCompetitor = 0;
	private int totalCompetitor = 0;
	private float allTimePlayer = 0;
	private float startTimePlayer = 0;
	private int totalPlayer = 0;
	private TruckInfo truck;
	/// <summary>
	/// Competitor split times per run; each array holds one slot per recorded run plus the slot for
	/// the next run, and CheckpointCompetitor grows it.
	/// </summary>
	private float[] splitOne = new float[1];
	private float[] splitTwo = new float[1];
	private float[] splitThree = new float[1];
	private StreamWriter sw;
	private CharacterShadow shadow2;
	
	/// <summary>
	/// Count finishes since each chassis counter last advanced, cycling through 0, 1 and 2.
	/// </summary>
	private int runPlayer = 0;
	private int runCompetitor = 0;
	
	public void Start() 
	{
		SoundManager.Load(SoundGroup.Game);
		// Scales game time by timeScale for the whole session; OnApplicationQuit restores it to 1.
		Time.timeScale = timeScale;
		lPlayer.Value = chassisLevel;
		lCompetitor.Value = chassisLevel;
		Database.Open();
		level = (Level)FindObjectOfType(typeof(Level));
		if(!Directory.Exists("/DragTimes/"))
			Directory.CreateDirectory("/DragTimes/");
		// Opens the per-level results file in append mode, so each session adds to earlier results
		// instead of replacing them.
		sw = new StreamWriter("/DragTimes/" + level.name + ".txt", true);
		GameObject freestyle = GameObject.Find(level.name + "_freestyle");
		if (freestyle != null) freestyle.SetActive(false);
		// Slot 1 loads when vehicles is above 0 and the player has a racing line; slot 0 loads
		// only when vehicles is exactly 2 and the competitor has one. In TruckLoaded, id 0 takes
		// the player's start and line.
		if(level.player.racingLine != null && vehicles > 0)
			LoadTruck(1);
		if(level.competitor.racingLine != null && vehicles == 2)
			LoadTruck(0);
			
	}
	
	private void OnApplicationQuit()
	{
		Time.timeScale = 1f;
	}
	
	private void OnCrashedPlayer()
	{
		// Turns a crash into a finish so the run is counted and the truck reloaded;
		// CheckpointPlayer reads only the node type.
		RacingLineNode node = new RacingLineNode();
		node.nodeType = NodeType.Finish;
		CheckpointPlayer(node);
	}
	
	private void OnCrashedCompetitor()
	{
		RacingLineNode node = new RacingLineNode();
		node.nodeType = NodeType.Finish;
		// CheckpointCompetitor reads the splits from node.racingLine, so the synthetic node needs
		// the competitor's line.
		node.racingLine = level.competitor.racingLine;
		CheckpointCompetitor(node);
	}
	
	private void OnDestroy()
	{
		sw.Close();
		sw.Dispose();
		sw = null;
	}
	
	private void TruckLoaded(CarController carController, int id)
	{
		Transform waypoint;
		RacingLine racingLine;
		if(id == 0)
		{
			waypoint = level.player.dragStart;
			racingLine = level.player.racingLine;
			// Run time is measured from this moment to the finish checkpoint.
			startTimePlayer = GameModeMachine.time;
			carController.inputController = new InputAI();
			carController.AIController.onCrashed += OnCrashedPlayer;
		}
		else
		{
			waypoint = level.competitor.dragStart;
			racingLine = level.competitor.racingLine;
			startTimeCompetitor = GameModeMachine.time;
			carController.inputController = new InputAI();
			carController.AIController.onCrashed += OnCrashedCompetitor;
			// Only one competitor shadow exists at a time; the previous one is destroyed before a
			// new one is made.
			if(shadow2 != null)
			{
				Destroy(shadow2.gameObject);
			}
			shadow2 = (CharacterShadow) Generator.Objects.CreateImmediate ("dynamic_shadow", "persist", "Objects/dynamic_shadow", level.transform, level.levelLight.transform.position, Quaternion.identity).GetComponent(typeof(CharacterShadow));
			shadow2.offsetX = level.shadowOffsetX;
			shadow2.offsetZ = level.shadowOffsetZ;
			// An invisible plane, three times unit size, with its collider removed and parented to
			// the chassis, gives the shadow a target that follows the truck.
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Plane);
			go.transform.localScale = Vector3.one * 3;
			go.transform.parent = carController.TruckChassis.transform;
			go.renderer.enabled = false;
			Destroy(go.gameObject.collider);
			shadow2.target = go;
			shadow2.Initialise(level.levelLight.transform);
			
		}
		carController.transform.parent.position = waypoint.position;
		// The truck faces 90 degrees about Y from the waypoint's rotation.
		carController.transform.parent.rotation = waypoint.rotation * Quaternion.Euler(0,90,0);
		carController.Initialise(false, false, level);
		carController.AIController.Initialise(carController, racingLine);
		// Clears handlers left on the racing line by earlier runs before adding this slot's
		// handler, so they do not fire again.
		carController.AIController.RacingLine.RemoveAllCheckpointDelegates();
		if(id == 0)
			carController.AIController.RacingLine.AddCheckpointDelegate(CheckpointPlayer);
		else
			carController.AIController.RacingLine.AddCheckpointDelegate(CheckpointCompetitor);
		
		// Each slot gets its own layers: id 0 uses 29 and 14, id 1 uses 30 and 15.
		carController.TruckBody.SetColliderLayers(29 + id);
		carController.SetColliderLayers(14 + id);
		carController.TrickController.Enable();
		carController.AIController.RacingLine.Begin();
		carController.AIController.isInit = true;
	}

	
	private void CheckpointPlayer(RacingLineNode node)
	{
		if(node.nodeType == NodeType.Finish)
		{
			// The average shown covers earlier runs only, because the totals are updated after
			// this log line.
			Debug.Log("PLAYER = Current: " + (GameModeMachine.time - startTimePlayer).ToString("N3") + "    Average: " + (allTimePlayer/totalPlayer).ToString("N3") + "    Chassis: " + lPlayer.Value);
			
			// Every third finish advances the chassis counter: runPlayer goes from 0 to 1 to 2,
			// and the finish that sees 2 resets it and calls Next.
			if(runPlayer == 2)
			{
				runPlayer = 0;
				lPlayer.Next();
			}
			else
			{
				runPlayer++;
			}
			allTimePlayer += GameModeMachine.time - startTimePlayer;
			totalPlayer++;
			// Removes this slot's truck and hands LoadTruck with id 0 to Delayed.Skip to build a
			// fresh one.
			Generator.Trucks.Remove("truck0");
			Delayed.Skip(LoadTruck, 0, 1, "AITest");
		}
	}
	
	private void CheckpointCompetitor(RacingLineNode node)
	{
			if(node.nodeType == NodeType.Finish)
		{
				// Needs at least three splits on the line; the values go into this run's slot,
				// index totalCompetitor.
				splitOne[totalCompetitor] = node.racingLine.Splits[0].checkpointSplitSpan;
				splitTwo[totalCompetitor] = node.racingLine.Splits[1].checkpointSplitSpan;
				splitThree[totalCompetitor] = node.racingLine.Splits[2].checkpointSplitSpan;
				
				sw.WriteLine("Average");
				// When averaged, each array holds exactly the runs recorded so far; the total is
				// the sum of the three averages.
				sw.WriteLine("Split 1: " + Shared.Extensions.UnityExtensionMethods.Average(splitOne) +
				", Split 2: " + Shared.Extensions.UnityExtensionMethods.Average(splitTwo) +
				", Split 3: " + Shared.Extensions.UnityExtensionMethods.Average(splitThree) +
				"\t\t\tTotal: " + (Shared.Extensions.UnityExtensionMethods.Average(splitOne) + Shared.Extensions.UnityExtensionMethods.Average(splitTwo) + Shared.Extensions.UnityExtensionMethods.Average(splitThree)));
			
			
			Debug.Log("Competitor = Current: " + (GameModeMachine.time - startTimeCompetitor).ToString("N3") + "    Average: " + (allTimeCompetitor/totalCompetitor).ToString("N3") + "    Chassis: " + lCompetitor.Value);
			
			if(runCompetitor == 2)
			{
				runCompetitor = 0;
				lCompetitor.Next();
			}
			else
			{
				runCompetitor++;
			}
			allTimeCompetitor += GameModeMachine.time - startTimeCompetitor;
			totalCompetitor++;
			
			// Grows each array by one so the next finish has a slot; after the first finish they
			// go from length 1 to 2.
			System.Array.Resize(ref splitOne, totalCompetitor + 1);
			System.Array.Resize(ref splitTwo, totalCompetitor + 1);
			System.Array.Resize(ref splitThree, totalCompetitor + 1);
			
			Generator.Trucks.Remove("truck1");
			Delayed.Skip(LoadTruck, 1, 1, "AITest");
		}
	}
	
	private void LoadTruck(int id)
	{
		// Random.Range with int bounds excludes the maximum, so random trucks use ids 1 to 19.
		if(randomTrucks)
		{
			Database.Truck(UnityEngine.Random.Range(1, 20), out truck);
			Generator.Trucks.Create("truck" + id, truck, Vector3.zero, Quaternion.identity, TruckLoaded, id);
		}
		else
		{
			// Destroys the competitor's shadow when either slot reloads; TruckLoaded makes a new
			// one for the competitor.
			if(shadow2 != null)
				Destroy(shadow2.gameObject);
			Database.Truck(trucks[id == 0 ? lPlayer.Value : lCompetitor.Value], out truck);
			Generator.Trucks.Create("truck" + id, truck, Vector3.zero, Quaternion.identity, TruckLoaded, id);
			
		}
		// Prepares every DamageTarget in the scene with the damage queue turned off.
		DamageTargetManager.Initialise(false);
	}
	
}
