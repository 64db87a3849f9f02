/*
 * Coordinates a networked multiplayer session on Unity's legacy networking: a singleton component
 * keeps a PlayerNode per peer, spawns and removes trucks through RPCs, and runs a round loop. The
 * server steps through Warmup, Play and Leaderboard, then EndRound, which counts down rounds and
 * broadcasts SwitchMap with the same or the next selected level; each phase RPC is relayed to
 * clients. A joining client goes OnPlayerConnected, SetupGameSettings, GameSettingsReady,
 * SwitchMap, and ListMoveables then sends PlayerReady so the server replays existing trucks,
 * removed wheels, moveables and the current phase. Matchmaking collects one score per peer, and
 * the peer whose own score prints the same as the highest starts the server. MyHostData holds a
 * server-list entry with a lazily started ping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Dbaccess;
using Scoreloop.CoreSocial.SocialProvider;
using InternalEntities;
using Generator;

/// <summary>
/// Reached through Instance, which finds an existing component or builds one on a new GameObject
/// together with its NetworkView, chat and functions components.
/// </summary>
public class Multiplayer : MonoBehaviour
{
	#region Variables
	// Singleton
	private static Multiplayer instance;
	
	// Level Selection
	public LevelInfo[] levelList;
	/// <summary>
	/// Name of the current level; it is sent in SwitchMap RPCs, and EndRound looks it up in
	/// GameSettings.selectedLevels, so it must be in that list when the rounds run out.
	/// </summary>
	public string levelPrefab;
	public Level loadedLevel;
	
	// Trucks, Score, and Camera
	public bool truckSpawned;
	/// <summary>
	/// Selects the entry of Trucks.OrderedTruckList to spectate; rebuilt from 0 and the truck count
	/// minus one whenever trucks come or go, carrying over the previous value, and null while
	/// nothing is followed.
	/// </summary>
	public lint spectatorTarget;
	/// <summary>
	/// Server-side countdown, set from GameSettings.rounds when the server starts and again
	/// whenever EndRound moves to the next level.
	/// </summary>
	private int roundsRemaining;
	
	/// <summary>
	/// Selects the entry of Generator.Cameras.UsableCameraList in use; reset in Awake and SwitchMap
	/// and rebuilt by SetupTruckCameras.
	/// </summary>
	private lint cameraMode;
	
	// Move able objects
	[SerializeField]
	private List<MultiplayerPlacement> moveables;
	
	// GameLoop
		// Functions
	public TruckLoadedDelegate truckLoadedDelegate;
	/// <summary>
	/// Called from TruckLoaded with the new truck and its owner's player number, so it must be
	/// assigned before any truck finishes loading.
	/// </summary>
	public delegate void TruckLoadedDelegate(CarController truck, int id);
	/// <summary>
	/// Play sets it to Leaderboard and Leaderboard sets it to EndRound, so each call through it
	/// advances the round one step.
	/// </summary>
	public NextPhase nextPhase;
	public delegate void NextPhase();
	/// <summary>
	/// PlayerReady sends this value as an RPC name to a late joiner, so it has to name one of the
	/// phase RPCs.
	/// </summary>
	public string currentPhase;
	/// <summary>
	/// Set to true by Warmup; nothing in this class reads it.
	/// </summary>
	public bool allowSpawn;
	/// <summary>
	/// Invoked once on entering Play; must be assigned before that phase starts.
	/// </summary>
	public PlayDelegate playDelegate;
	public delegate void PlayDelegate();
	/// <summary>
	/// Invoked once on entering Leaderboard; must be assigned before that phase starts.
	/// </summary>
	public LeaderboardDelegate leaderboardDelegate;
	public delegate void LeaderboardDelegate();
	
	// Matchmaking
	private Dictionary<string[], float> peers;
	/// <summary>
	/// Number of peers in a match, counting the local player; AddPeerInfo elects the host when
	/// currentPeers reaches it.
	/// </summary>
	private int maxPeers;
	private int currentPeers;
	private string myPeerInfo;
	private float myScore;
	private bool isSelectingHost;
	
	// Network objects and players
	private Dictionary<int, NetworkViewID> objectViews = new Dictionary<int, NetworkViewID>();
	/// <summary>
	/// Sorted by descending score through PlayerNode.CompareTo whenever SetScore changes a score.
	/// </summary>
	public List<PlayerNode> playerList = new List<PlayerNode>();
	#endregion
	
	#region Static Instance
	/// <summary>
	/// When no component exists in the scene, builds one with a NetworkView whose synchronization
	/// is off, so all traffic from this object goes through RPCs.
	/// </summary>
	public static Multiplayer Instance 
	{
		get 
		{
			if (!instance) 
			{
				instance = (Multiplayer) FindObjectOfType(typeof(Multiplayer));
				if (!instance) 
				{
					GameObject obj = new GameObject();
					obj.AddComponent<NetworkView>();
					obj.name = "Multiplayer Controller";
					obj.transform.position = new Vector3(0, 4, 0);
					instance = obj.AddComponent<Multiplayer>();
					obj.AddComponent<MultiplayerChat>();
					obj.AddComponent<MultiplayerFunctions>();
					obj.networkView.observed = obj.GetComponent<Multiplayer>();
					obj.networkView.stateSynchronization = NetworkStateSynchronization.Off;
				}
			}
	 
			return instance;
		}
	}
	
	/// <summary>
	/// Destroys the whole controller GameObject, including its chat and functions components; after
	/// that Instance builds a fresh one on the next access.
	/// </summary>
	public static void DestroyInstance()
	{
		 if (instance) 
		 {
			Destroy(instance.gameObject);
		 }
	}
	#endregion
	
	// Server callbacks
	void Awake()
	{
		Debug.Log("TESTING123");
		Debug.Log(Network.player.ipAddress + ", " + Network.player.externalIP);
		// Default level until a SwitchMap RPC sets another.
		levelPrefab = "Level_01";
		Database.Levels(out levelList);
		truckSpawned = false;
		
		cameraMode = new lint(0, 0);
	}
	
	/// <summary>
	/// Unity calls this on the host once the server is up; the host becomes the first PlayerNode
	/// and is registered with the info string "rounds|level|level count", e.g. 3 rounds on Level_01
	/// with 2 selected levels gives "3|Level_01|2".
	/// </summary>
	void OnServerInitialized()
	{
		// Register Host
		PlayerNode playerNode = new PlayerNode();
		string playerName = GameSettings.localPlayerName;
		if (playerName == string.Empty) playerName = "UnnamedPlayer";
		playerNode.playerName = playerName;
		playerNode.networkPlayer = Network.player;
		playerList.Add(playerNode);
		
		roundsRemaining = GameSettings.rounds;
		gameObject.GetComponent<MultiplayerChat>().addGameChatMessage(playerName + " joined the chat");
		
		string info = GameSettings.rounds + "|";
		info = info + levelPrefab + "|";
		info += GameSettings.selectedLevels.Count;
		MultiplayerFunctions.SP.RegisterHost(GameSettings.serverTitle, info);	
	}
	
	/// <summary>
	/// True when no truck in TruckList has a working DamageController, including when the list is
	/// empty; Spectate uses it to choose between the TV camera and following a truck.
	/// </summary>
	public bool NoTrucks()
	{
		foreach (CarController truck in Generator.Trucks.TruckList.Values)
		{
			if (truck.DamageController.IsWorking()) return false;
		}
		return true;
	}
	
	/// <summary>
	/// Runs on every peer: the owner calls it locally from SelectSpawnPoint, a client owner also
	/// sends it to the server, the server relays it to loaded peers, and PlayerReady resends it to
	/// late joiners.
	/// </summary>
	[RPC]
	public void SpawnTruck(NetworkPlayer truckOwner, int OID, NetworkViewID truckViewID, Vector3 pos, Vector3 dir, byte[] upgradeBytes)
	{
		PlayerNode playerNode = GetPlayerNode(truckOwner);

		// A second SpawnTruck for an owner who already has a truck does nothing, so relays and
		// resends cannot create duplicates.
		if (playerNode.truck == null)
		{
			Quaternion rot = Quaternion.LookRotation(dir);
			
			Debug.Log("Spawning truck with pos: " + pos + ", rot: " + rot);
			
			// The truck key is the NetworkPlayer's string form, and the same text parsed as an int
			// is the callback id; e.g. player "2" gets key "2" and id 2, which RemoveTruck and
			// GetPlayerNode(int) also rely on.
			string truckNumStr = truckOwner.ToString();
			
			TruckInfo truckInfo;
			Database.Truck(OID, out truckInfo);
			playerNode.truckView = truckViewID;
			
			playerNode.upgrades = ObjectSerializer.Deserialize<int[]>(upgradeBytes);
			Trucks.Create(truckNumStr, truckInfo, pos, rot, TruckLoaded, int.Parse(truckNumStr));
			CarController newTruck = Trucks.TruckList[truckNumStr];
			newTruck.player = truckOwner;
			playerNode.truck = newTruck;
			
			// Add Network View
			NetworkView networkViewObject = newTruck.TruckBody.gameObject.AddComponent<NetworkView>();
			networkViewObject.observed = newTruck.TruckBody.gameObject.AddComponent<MultiplayerTruckSerializer>();
			networkViewObject.stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
			networkViewObject.viewID = truckViewID;
			newTruck.TruckBody.gameObject.GetComponent<MultiplayerTruckSerializer>().MoveTo(pos, rot);
			Generator.Objects.CreateImmediate("multiplayer", "objects/smoke", null, pos - Vector3.up, rot, 0.7f);
			
			// Scope
			if (truckOwner == Network.player)
			{
				// The owner withholds its truck's state from connections whose node is not yet
				// marked loaded; PlayerReady turns scope on for them later.
				foreach (NetworkPlayer player in Network.connections)
				{
					PlayerNode node = GetPlayerNode(player);
					if (!node.loaded)
					{
						newTruck.TruckBody.networkView.SetScope(player, false);
					}
				}
			}
			
			// Camera Setup
			if (truckOwner == Network.player || (spectatorTarget == null && !truckSpawned))
			{
				// Cameras follow the local player's own truck, or the first truck to appear when
				// nothing is being spectated and the local player has not spawned.
				SetupTruckCameras(newTruck);
			}
			// The truck count just grew, so the spectator index range is rebuilt, keeping the
			// current value.
			spectatorTarget = new lint(0, Trucks.TruckList.Count-1, spectatorTarget == null ? 0 : spectatorTarget.Value);
			
			// In ghost mode the new truck ignores collisions with every truck already present,
			// pair by pair.
			if (GameSettings.ghostMode)
			{
				// Don't collide with other players
				foreach (CarController truck in Trucks.TruckList.Values)
				{
					if (newTruck != truck)
					{
						 PhysicsHelper.IgnoreCollisions(newTruck.Colliders, truck.Colliders, true);
					}
				}
			}
			
			// Tell other players about the new truck
			if (Network.isServer)
			{
				// The server relays to every peer except itself, the owner and peers not yet
				// loaded; those get the truck through PlayerReady instead.
				foreach (PlayerNode node in playerList)
				{
					if (node.networkPlayer != Network.player)
					{
						if (node.loaded && node.networkPlayer != truckOwner)
						{
							networkView.RPC("SpawnTruck", node.networkPlayer, truckOwner, OID, truckViewID, pos, dir, upgradeBytes);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Callback passed to Trucks.Create; id is the owner's player number, used to find the upgrade
	/// list stored by SpawnTruck before the truck is initialised and handed to truckLoadedDelegate.
	/// </summary>
	private void TruckLoaded(CarController truck, int id)
	{
		UpgradeInfo[] upgrades;
		Database.Upgrades(GetPlayerNode(id).upgrades, out upgrades);
		truck.TruckUpgrades.Initialise(false, upgrades);
		truck.TruckBody.SetColliderLayers(29);
		truck.SetColliderLayers(14);
		truck.Initialise(false, true);
		truckLoadedDelegate(truck, id);
		DamageTargetManager.Initialise(false);
	}
	
	/// <summary>
	/// Runs on every peer at a level change: tallies the finished round, clears truck references,
	/// destroys old network objects and recreates the game mode.
	/// </summary>
	[RPC]
	public void SwitchMap(string l)
	{
		levelPrefab = l;
		moveables = new List<MultiplayerPlacement>();
		
		// Find player which won last game
		int bestScore = -1;
		NetworkPlayer bestPlayer = Network.player;
		cameraMode = new lint(0, 0);
		foreach (PlayerNode node in playerList)
		{
			if (node.truck != null && node.truck.TrickController.Total > bestScore)
			{
				bestScore = node.truck.TrickController.Total;
				bestPlayer = node.networkPlayer;
			}
			
			// Clearing truck lets SpawnTruck accept this player's next spawn.
			node.games++;
			node.truck = null;
		}
		GetPlayerNode(bestPlayer).wins++;
		
		if (Network.isServer)
		{
			foreach (PlayerNode node in playerList)
			{
				Debug.Log(node.playerName + ": " + node.wins + "/" + node.games);
			}
		}
		
		// Destroy old network objects
		if (objectViews.Count > 0)
		{
			foreach (KeyValuePair<int, NetworkViewID> entry in objectViews)
			{
				// Only the server destroys the views; clients just clear their dictionary.
				if (Network.isServer)
					Network.Destroy(entry.Value);
			}
			objectViews.Clear();
		}
		
		CreateGameMode();
		truckSpawned = false;
	}
	
	/// <summary>
	/// Only "Freestyle" and "Sandbox" are handled; any other value leaves the current mode in
	/// place.
	/// </summary>
	public static void CreateGameMode()
	{
		switch (GameSettings.gameMode)
		{
		case "Freestyle":
			GameModeMachine.Instance.Mode = new GameModeMultiFreestyle();
			break;
		case "Sandbox":
			GameModeMachine.Instance.Mode = new GameModeMultiSandbox();
			break;
		}
	}
	
	#region ClientSpawn
	
	public void SelectSpawnPoint()
	{
		truckSpawned = true;
		// Random.Range with int arguments excludes the upper bound, so any spawn point can be
		// chosen.
		Transform spawnPoint = loadedLevel.SpawnPoints[Random.Range(0, loadedLevel.SpawnPoints.Length)];
		// The owner allocates the view id, and every peer later assigns it to this truck's view.
		NetworkViewID netId = Network.AllocateViewID();
		
		Debug.Log("Sending start position: " + spawnPoint.position + ", start rotation: " + spawnPoint.rotation);
		
		// Collect the upgrades attached to my truck
		TruckInfo truckInfo;
		Database.Truck(Database.Profile.truck, out truckInfo);
		int[] upgrades;
		Database.FindAttachedUpgrades(truckInfo, out upgrades);
		// The upgrade ids travel as bytes; SpawnTruck deserializes them back to int[].
		byte[] upgradeBytes = ObjectSerializer.Serialize(upgrades);
		
		// Spawns locally first; a server owner's call relays to clients, while a client owner also
		// asks the server, which relays it onward.
		SpawnTruck(Network.player, Database.Profile.truck, netId, spawnPoint.position, spawnPoint.forward, upgradeBytes);
		if (Network.isClient)
			this.networkView.RPC("SpawnTruck", RPCMode.Server, Network.player, Database.Profile.truck,
								 netId, spawnPoint.position, spawnPoint.forward, upgradeBytes);
	}
	#endregion
	
	#region ClientDespawn
	public void RemoveMyTruck()
	{
		// RPCMode.All also runs RemoveTruck locally.
		this.networkView.RPC("RemoveTruck", RPCMode.All, int.Parse(Network.player.ToString()));
	}
	
	[RPC]
	private void RemoveTruck(int truckNo)
	{
		// A player who never spawned has no truck, so there is no smoke to show.
		if (Generator.Trucks.TruckList.ContainsKey(truckNo.ToString()))
		{
			Vector3 pos = Generator.Trucks.TruckList[truckNo.ToString()].transform.position;
			Generator.Objects.CreateImmediate("multiplayer", "objects/smoke", null, pos - Vector3.up*2, Quaternion.identity, 0.7f);
		}
		// Called whether or not the key exists.
		Trucks.Remove(truckNo.ToString());
		
		// If this is my truck or I wasn't actually spawned
		if (truckNo == int.Parse(Network.player.ToString()) || !truckSpawned)
		{
			// Switches to spectating when the removed truck was the local one, or when the local
			// player never spawned and its view may have been following the removed truck.
			Spectate();
			truckSpawned = false;
			UIButtonDrive.Instance.Visibility = false;
		}
	}
	#endregion
	
	// Multiplayer and Server
	private void OnConnectedToServer()
	{
		DebugHelper.Log("Connected to server", Network.connections[0].ipAddress);
		// Sent to all, including this client, so every peer creates or names this player's node
		// and marks it loaded.
		this.networkView.RPC("AddPlayerNode", RPCMode.All, GameSettings.localPlayerName, Network.player);
	}
	
	/// <summary>
	/// Server side: removes the truck, tells the other peers, drops the player's node and rebuilds
	/// the spectator range for the smaller truck count.
	/// </summary>
	private void OnPlayerDisconnected(NetworkPlayer player)
	{
		DebugHelper.Log("OnPlayerDisconnected", "OnPlayerDisconnected");
		Trucks.Remove(player.ToString());
        this.networkView.RPC("RemoveTruck", RPCMode.Others, int.Parse(player.ToString()));
		// GetPlayerNode creates a node when none matches, so Remove always gets a node to look
		// for.
		playerList.Remove(GetPlayerNode(player));
		spectatorTarget = new lint(0, Trucks.TruckList.Count-1, spectatorTarget == null ? 0 : spectatorTarget.Value);
	}
	
	// Multiplayer Only
	private void OnDisconnectedFromServer()
	{
		DebugHelper.Log("OnDisconnectedFromServer", "OnDisconnectedFromServer");
		// Returns to the main menu and destroys the controller; Instance builds a new one next
		// time it is needed.
		GameModeMachine.Instance.Mode = new GameModeMainMenu(Database.Profile.truck);
		Destroy(this.gameObject);
	}
	
	// Server callbacks
	private void OnPlayerConnected(NetworkPlayer player)
	{
		DebugHelper.Log("OnPlayerConnected", "OnPlayerConnected");
		// A player whose IP is on the ban list is disconnected.
		if (Database.IsBanned(player.ipAddress))
		{
			Network.CloseConnection(player, true);
		}
		
		// Add all other players
		foreach (PlayerNode node in playerList)
		{
			// The new player gets one AddPlayerNode per known node, the host's included.
			this.networkView.RPC("AddPlayerNode", player, node.playerName, node.networkPlayer);
		}
		
		// A player joining in the lobby enters the lobby; otherwise they receive the game
		// settings, and their reply starts the level load.
		if (GameSettings.inLobby)
			this.networkView.RPC("StartLobby", player);
		else
			this.networkView.RPC("SetupGameSettings", player, GameSettings.roundDuration, GameSettings.overtimeDuration, GameSettings.ghostMode, GameSettings.gameMode);
	}
	
	[RPC]
	public void StartLobby()
	{
		DebugHelper.Log("Starting Lobby", "asfd");
		GameModeMachine.Instance.Mode = new GameModeMultiplayerLobby();
	}
	
	/// <summary>
	/// The client stores the server's settings and acknowledges, and the server answers with
	/// SwitchMap for the current level.
	/// </summary>
	[RPC]
	public void SetupGameSettings(int roundDuration, int overtimeDuration, bool ghostMode, string gameMode)
	{
		GameSettings.roundDuration = roundDuration;
		GameSettings.overtimeDuration = overtimeDuration;
		GameSettings.ghostMode = ghostMode;
		GameSettings.gameMode = gameMode;
		networkView.RPC("GameSettingsReady", RPCMode.Server);
	}
	
	/// <summary>
	/// The sender in the message info identifies the client to start.
	/// </summary>
	[RPC]
	public void GameSettingsReady(NetworkMessageInfo info)
	{
		// Start their game
		networkView.RPC("SwitchMap", info.sender, levelPrefab);
	}
	
	/// <summary>
	/// Late-joiner catch-up on the server: each existing truck is spawned for the sender, its
	/// removed wheels replayed and its state scoped on, then moveables are sent and the current
	/// phase is sent as an RPC.
	/// </summary>
	[RPC]
	public void PlayerReady(NetworkMessageInfo info)
	{
		// Send out truck information
		foreach (PlayerNode player in playerList)
		{
			if (player.truck != null)
			{
				byte[] upgradeBytes = ObjectSerializer.Serialize(player.upgrades);
				
				Debug.Log("Sending initial spawn");
				this.networkView.RPC("SpawnTruck", info.sender, player.networkPlayer, player.truck.TruckInfo.OID, player.truckView,
					player.truck.transform.position, player.truck.transform.forward, upgradeBytes);
				
				// Remove all existing wheels
				DamageController dmgController = player.truck.DamageController;
				// Four wheels are checked; a disabled wheel is replayed to the sender with its
				// view id and pose.
				for (int i = 0; i < 4; i++)
				{
					if (!dmgController.wheels[i].enabled)
						player.truck.TruckBody.networkView.RPC("RemoveWheel", info.sender, i, 
                                               dmgController.wheels[i].networkView.viewID,
                                               dmgController.wheels[i].transform.position, 
                                               dmgController.wheels[i].transform.rotation);
				}
				
				player.truck.TruckBody.networkView.SetScope(info.sender, true);
			}
		}
		
		// Send out moveable information
		foreach (MultiplayerPlacement moveable in moveables)
		{
			moveable.SendInitialisation(networkView, info.sender);
		}
		
		// Set their game state
		networkView.RPC(currentPhase, info.sender);
	}
	
	[RPC]
	public void Warmup()
	{
		currentPhase = "Warmup";
		allowSpawn = true;
		
		// Reset ready
		GetPlayerNode(Network.player).ready = false;
		
		if (Network.isServer)
		networkView.RPC("Warmup", RPCMode.Others);
	}
	
	[RPC]
	public void Play()
	{
		// Prevent client overwriting tutorial, server should know if he has recieved it already
		if (currentPhase != "Play")
		{
			currentPhase = "Play";
			nextPhase = new NextPhase(Leaderboard);
			playDelegate();
			
			if (Network.isServer)
			networkView.RPC("Play", RPCMode.Others);
		}
	}
	
	[RPC]
	public void Leaderboard()
	{
		// Prevent client overwriting tutorial, server should know if he has recieved it already
		if (currentPhase != "Leaderboard")
		{
			currentPhase = "Leaderboard";
			nextPhase = new NextPhase(EndRound);
			leaderboardDelegate();
			
			if (Network.isServer)
			networkView.RPC("Leaderboard", RPCMode.Others);
		}
	}
	
	/// <summary>
	/// Reached through nextPhase after Leaderboard; only the server acts. With 3 rounds the
	/// countdown goes 3 to 2 and 1, replaying the level, then at 0 it resets to 3 and moves to the
	/// next selected level, so each level is played rounds times.
	/// </summary>
	public void EndRound()
	{
		// Count down rounds in server and start new level with RPC
		if (Network.isServer)
		{
			roundsRemaining--;
			foreach (PlayerNode node in playerList)
				node.ready = false;
				
			if (roundsRemaining > 0)
			{
				SwitchMap(levelPrefab);
				networkView.RPC("SwitchMap", RPCMode.Others, levelPrefab);
			}
			else
			{
				roundsRemaining = GameSettings.rounds;
				// At the end of selectedLevels the choice wraps to the first entry.
				if (GameSettings.selectedLevels.Find(levelPrefab).Next == null)
				{
					levelPrefab = GameSettings.selectedLevels.First.Value;
				}
				else
				{
					levelPrefab = GameSettings.selectedLevels.Find(levelPrefab).Next.Value;
				}
				
				SwitchMap(levelPrefab);
				networkView.RPC("SwitchMap", RPCMode.Others, levelPrefab);
			}
		}
	}
	
		
	/// <summary>
	/// Any peer records the flag; only the server checks the whole list and starts Play once every
	/// node is ready.
	/// </summary>
	[RPC]
	public void Ready(NetworkPlayer player)
	{
		GetPlayerNode(player).ready = true;
		
		if (Network.isServer)
		{
			bool play = true;
			foreach (PlayerNode node in playerList)
			{
				if (!node.ready)
					play = false;
			}
			
			if (play)
				Play();
		}
	}
	
	#region Spectate
	/// <summary>
	/// With no working truck the TV camera is placed at the first spawn point; otherwise the camera
	/// follows the truck at spectatorTarget.
	/// </summary>
	public void Spectate()
	{
		if (NoTrucks())
		{
			spectatorTarget = null;
			Generator.Cameras.ClearAll();
			Settings.Instance.Game.CreateSpectatorCameras(loadedLevel.SpawnPoints[0], loadedLevel);
			Generator.Cameras.EnableCamera("TV");
		}
		else
		{
			spectatorTarget = new lint(0, Trucks.TruckList.Count-1, spectatorTarget == null ? 0 : spectatorTarget.Value);
			
			// Spectate truck
			SetupTruckCameras(Trucks.OrderedTruckList[spectatorTarget.Value]);
		}
	}
	
		/// <summary>
		/// Rebuilds the cameras for the truck and re-enables the camera at the current index within
		/// the new camera list.
		/// </summary>
		private void SetupTruckCameras(CarController truck)
		{
			Generator.Cameras.ClearAll();
			Settings.Instance.Game.CreateCameras(truck, loadedLevel);
			
			cameraMode = new lint(0, Generator.Cameras.UsableCameraList.Count-1, cameraMode == null ? 0 : cameraMode.Value);
			Generator.Cameras.EnableCamera(Generator.Cameras.UsableCameraList[cameraMode.Value].Name);
		}
	#endregion
	
	#region Moveable Objects
	/// <summary>
	/// Collects every MultiplayerPlacement in the scene after calling Begin on each, skipping those
	/// that compare equal to null afterwards; on a client this then sends PlayerReady, which starts
	/// the server's catch-up.
	/// </summary>
	public void ListMoveables()
	{
		MultiplayerPlacement[] moveableObjects  = FindObjectsOfType(typeof(MultiplayerPlacement)) as MultiplayerPlacement [];
		foreach (MultiplayerPlacement mpp in moveableObjects)
		{
			mpp.Begin();
			if (mpp != null)
				moveables.Add(mpp);
		}
		
		if (Network.isClient)
		networkView.RPC("PlayerReady", RPCMode.Server);
	}
	
	[RPC]
	public void SetupMoveable(int id, Vector3 pos, NetworkViewID newView, Vector3 dir)
	{
		Quaternion rot = Quaternion.LookRotation(dir);
		 
		DebugHelper.Log("Object " + id, "View " + newView);
		// Find returns null when no moveable has the id.
		MultiplayerPlacement moveable = moveables.Find(mp => mp.id == id);
		moveable.transform.position = pos;
		moveable.transform.rotation = rot;
		
		moveable.pos = pos;
		moveable.serverPos = pos;
		moveable.rot = rot;
		moveable.serverRot = rot;
        moveable.gameObject.AddComponent<NetworkView>();
        moveable.networkView.stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
        moveable.networkView.observed = moveable;
		moveable.networkView.viewID = newView;
		networkView.RPC("ActivateNetworkView", RPCMode.Server, newView);
	}
	
	[RPC]
	private void ActivateNetworkView(NetworkViewID newView, NetworkMessageInfo info)
	{
		DebugHelper.Log("Activating " + newView, "Player: " + info.sender.ToString());
		NetworkView.Find(newView).SetScope(info.sender, true);
	}
	#endregion
	
	#region Players
	/// <summary>
	/// Returns the node for this player, creating and appending an empty one when none matches.
	/// </summary>
	public PlayerNode GetPlayerNode(NetworkPlayer networkPlayer)
	{		
		foreach (PlayerNode player in playerList)
		{
			if (player.networkPlayer == networkPlayer)
			{
				return player;
			}
		}
		
		PlayerNode playerNode = new PlayerNode();
		playerNode.networkPlayer = networkPlayer;
		playerList.Add(playerNode);
		return playerNode;
	}
	
	/// <summary>
	/// Matches on the NetworkPlayer's string form, as keys are built in SpawnTruck; returns null
	/// instead of creating a node.
	/// </summary>
	public PlayerNode GetPlayerNode(int id)
	{		
		foreach (PlayerNode player in playerList)
		{
			if (player.networkPlayer.ToString() == id.ToString())
			{
				return player;
			}
		}
		
		return null;
	}
	
	[RPC]
	private void AddPlayerNode(string n, NetworkPlayer p)
	{
		PlayerNode node = GetPlayerNode(p);
		node.playerName = n;
		node.loaded = true;
		gameObject.GetComponent<MultiplayerChat>().addGameChatMessage(n + " joined the chat");
	}
	
	/// <summary>
	/// Sorts only when the score changes.
	/// </summary>
	public void SetScore(NetworkPlayer p, int score)
	{
		if (GetPlayerNode(p).score != score)
		{
			GetPlayerNode(p).score = score;
			playerList.Sort();
		}
	}
	#endregion
	
	#region Camera
	public string GetCameraName()
	{
		return Generator.Cameras.UsableCameraList[cameraMode.Value].Name;
	}
	
	/// <summary>
	/// Steps the camera index back and enables that camera.
	/// </summary>
	public void PreviousCamera()
	{
		cameraMode.Previous();
		Generator.Cameras.EnableCamera(Generator.Cameras.UsableCameraList[cameraMode.Value].Name);
	}
	
	/// <summary>
	/// Steps the camera index forward and enables that camera.
	/// </summary>
	public void NextCamera()
	{
		cameraMode.Next();
		Generator.Cameras.EnableCamera(Generator.Cameras.UsableCameraList[cameraMode.Value].Name);
	}
	
	
	#endregion
	
	#region LeaderBoard
	/// <summary>
	/// Coroutine that posts the player name and score as a form and waits for the response, logging
	/// either the error or the reply text.
	/// </summary>
	public static IEnumerator SendScore(string playerName, int score, string levelName)
	{
		Debug.Log("Sending Score");
		// Create a form object for sending high score data to the server
        WWWForm form = new WWWForm();
        // The name of the player submitting the scores
        form.AddField("name", playerName);
        // The score
        form.AddField("score", score);
        // Create a download object
        WWW w = new WWW("http://localhost:8888/MTD_submit_score.php", form);
        // Wait until the download is done
        yield return w;
        if (w.error != null)
        {
           Debug.Log(w.error);
        }
        else
        {
            Debug.Log(w.text);
        }
        w.Dispose();
	}
	
	
	#endregion
	
	#region Matchmaking
	/// <summary>
	/// Resets only once a match has created the peers dictionary.
	/// </summary>
	public void ClearMatchmaker()
	{
		if (peers != null)
		{
			peers.Clear();
			maxPeers = 0;
			currentPeers = 0;
			myPeerInfo = string.Empty;
			myScore = 0;
		}
	}
	
	/// <summary>
	/// count is the number of other players, so maxPeers adds one for the local player.
	/// </summary>
	public void MatchmakerFoundMatch(int count)
	{
		isSelectingHost = true;
		// Set up new match variables
		GameSettings.serverTitle = "Gamecenter Match";
		GameSettings.localPlayerName = UnityEngine.Social.localUser.userName;
		currentPeers = 0;
		maxPeers = count + 1;
		peers = new Dictionary<string[], float>();
		DebugHelper.Log("Player count: ", count);
		
		// Transition to MultiplayerLobby
		GameModeMachine.Instance.Mode = new GameModeMultiplayerLobby();
		
		// Add myself as a peer with random score
		myScore = (int) TargetPlatform.PlatformExact + Random.value;
		myPeerInfo = Network.player.ipAddress + ":" + Network.player.guid + ":" + myScore;
		DebugHelper.Log("Local peer", myPeerInfo);
		AddPeerInfo(myPeerInfo);
		
	}
	
	public void MatchMakerPlayerConnected(string playerId)
	{
		DebugHelper.Log("Sending myPeerInfo to " + playerId, myPeerInfo);
	}
	
	/// <summary>
	/// Expects "ip:guid:score"; the ip and guid pair is stored with its score, and once every peer
	/// has arrived the highest score is found.
	/// </summary>
	public void AddPeerInfo(string newPeerInfo)
	{
		string[] splitPeerInfo = newPeerInfo.Split(new char[]{':'});
		DebugHelper.Log("Split Info", splitPeerInfo[0] + splitPeerInfo[1] + splitPeerInfo[2]);
		peers.Add(new string[]{splitPeerInfo[0], splitPeerInfo[1]}, float.Parse(splitPeerInfo[2]));
		currentPeers++;
		
		if (currentPeers == maxPeers)
		{
			isSelectingHost = false;
			
			// Find peer with the highest score and host if I am it
			float highestScore = 0;
			
			foreach (KeyValuePair<string[], float> player in peers)
			{
				DebugHelper.Log("Debug peer " + player.Value, player.Key[0] + ", " + player.Key[1]);
				if (player.Value > highestScore)
				{
					highestScore = player.Value;
					DebugHelper.Log("Best Peer: ", player.Value);
				}
			}
			
			DebugHelper.Log("Highest Score: " + highestScore, "My Score: " + myScore);
		
			// Start server
			if (highestScore.ToString() == myScore.ToString())
			{
				DebugHelper.Log("I WIN!", myScore);
				MultiplayerFunctions.SP.StartServer("", MultiplayerFunctions.SP.defaultServerPort, maxPeers-1, false);
			}
			else
			{
				DebugHelper.Log("Not hosting", myScore);
			}
		}
	}
	
	public bool IsSelectingHost()
	{
		return isSelectingHost;
	}
	
	/// <summary>
	/// Expects "ip:guid"; connects with NAT only while disconnected.
	/// </summary>
	public void JoinMyGame(string ipAddress)
	{
		DebugHelper.Log("Recieved join message", ipAddress);
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			// Create hostdata for host
			string[] splitIpAddress = ipAddress.Split(new char[]{':'});
			DebugHelper.Log("Joining", splitIpAddress[0] + " " + splitIpAddress[1]);
			HostData data = new HostData();
			data.useNat = true;
			data.gameType = MultiplayerFunctions.SP.masterserverGameName;
			data.gameName = "Gamecenter match";
			data.ip = new string[]{splitIpAddress[0]};
			data.port = MultiplayerFunctions.SP.defaultServerPort;
			data.passwordProtected = false;
			data.guid = splitIpAddress[1];
			
			MultiplayerFunctions.SP.HostDataConnect(data, string.Empty, true, OnFailedToConnect);
		}
	}
	
	public void OnFailedToConnect()
	{
		DebugHelper.Log("FailedToConnect", "FailedToConnect");
	}
	
	#endregion
	
	#region Lobby
	[RPC]
	public void SetMode(string mode)
	{
		GameSettings.gameMode = mode;
	}
	
	/// <summary>
	/// Enabling appends the map to the end of the list; disabling removes its first occurrence.
	/// </summary>
	[RPC]
	public void ToggleMap(string mapName, bool enable)
	{
		Debug.Log(mapName + ": " + enable);
		if (enable)
		{
			LinkedListNode<string> ln = new LinkedListNode<string>(mapName);
			GameSettings.selectedLevels.AddLast(ln);
		}
		else
		{
			GameSettings.selectedLevels.Remove(mapName);
		}
	}
	#endregion
	
	void OnDestroy()
	{
	}
}

/// <summary>
/// CompareTo compares other against this, so sorting puts higher scores first, e.g. 120 before 80.
/// </summary>
public class	PlayerNode : System.IComparable<PlayerNode>
{
	public string playerName;
	public NetworkPlayer networkPlayer;
	public CarController truck;
	public NetworkViewID truckView;
	public bool ready;
	public bool loaded;
	
	// Stats
	public int wins;
	public int games;
	public int score;
	
	// Used for retrieving truck
	public int[] upgrades;
	
	public int CompareTo(PlayerNode other)
	{
		return other.score.CompareTo(score);
	}
}

public class	MyHostData
{
	public HostData realHostData;
	public string title;
	public bool useNAT;
	public int connectedPlayers;
	public int maxPlayers;
	public string[] IP;
	public int port;
	public bool passwordProtected;
	public bool isDedicated;
	public int gameVersion;
	
	private Ping currentPing;
	
	/// <summary>
	/// The first call starts a ping to the first IP and returns "?"; later calls return the time
	/// once the ping is done and "?" until then.
	/// </summary>
	public string GetPing()
	{
		if (currentPing == null)
		{
			currentPing = new Ping(IP[0]);
			return "?";
		}
		else
		{
			if (currentPing.isDone)
				return currentPing.time.ToString();
			else
				return "?";
		}
	}
}
