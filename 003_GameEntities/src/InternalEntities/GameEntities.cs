/*
 * Defines plain data records for a Unity game. The InternalEntities namespace holds catalogue
 * data: trucks, events, championships, levels, upgrades, physics settings and damage meshes. The
 * GameEntities namespace holds player state, unlocks, results, leaderboard entries and replay
 * recordings. Most types carry an int OID property, and records point at each other by storing
 * such integers rather than object references, as DragResult does with round and results.
 * Extension methods search arrays by OID or flatten unlock records into id arrays. The only shared
 * state is the static Current selection on ChampionshipInfo and LevelInfo.
 */
using System;
using InternalEntities;
using Debug = UnityEngine.Debug;

namespace InternalEntities
{
    /// <summary>
    /// EventInfo.type uses this enum. Drag is member 0, so an EventInfo whose type is never
    /// assigned reads as Drag.
    /// </summary>
    public enum EventInfoType
    {
        Drag,
        Freestyle
    }
    #region "Internal Entities" Entity Classes
    /// <summary>
    /// Base for the catalogue types. InfoExtensions.Contains treats two Info objects as equal when
    /// their OIDs match, whether or not they are the same instance.
    /// </summary>
    public class Info
    {
        public int OID { get; set; }
    }

    public static class InfoExtensions
    {
        /// <summary>
        /// Linear scan that compares OIDs, not references, and stops at the first hit. An empty
        /// array returns false. A null element or a null target throws NullReferenceException when
        /// its OID is read.
        /// </summary>
        public static bool Contains(this Info[] source, Info target)
        {
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i].OID == target.OID)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Try-pattern lookup that returns the first TruckInfo whose OID equals oid. When nothing
        /// matches, result is set to null and the method returns false, so callers should test the
        /// return value before using result.
        /// </summary>
        public static bool FindTruckInfo(this TruckInfo[] source, int oid, out TruckInfo result)
        {
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i].OID == oid)
                {
                    result = source[i];
                    return true;
                }
            }
            result = null;
            return false;
        }
    }

    /// <summary>
    /// Catalogue entry for one truck. Fields marked with the Sqo Ignore attribute exist only in
    /// memory and are not part of the stored object.
    /// </summary>
    public class TruckInfo : Info
    {
        public string displayName;
        public string body;
        [Sqo.Attributes.Index]
        public int damageOID;
        public string chassis;
        public string logo;
        public float bodyPositionX, bodyPositionY, bodyPositionZ, bodyRotationX, bodyRotationY, bodyRotationZ;
        public string[][] upgradePrefab;
        [Sqo.Attributes.Index]
        public int index;
        public int horsepower;
        [Sqo.Attributes.Index]
        public bool unlocked;
        [Sqo.Attributes.Ignore]
        public string Cost { get { return cost.ToString("c0", nfi); } }
        public string inappPrice;
        /// <summary>
        /// difficulty and prevDifficulty are ignored by storage, so a loaded truck starts with both
        /// at 0 until they are assigned.
        /// </summary>
        [Sqo.Attributes.Ignore]
        public float difficulty;
        [Sqo.Attributes.Ignore]
        public float prevDifficulty;

        [Sqo.Attributes.Index]
        public bool isInApp;
        [Sqo.Attributes.Ignore]
        private System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
        public int purchaseKey;
        public int cost;
        public int points;
    }

    /// <summary>
    /// The two-argument constructor leaves type untouched, so the event defaults to
    /// EventInfoType.Drag.
    /// </summary>
    public class EventInfo : Info
    {
        public int championship;
        public int level;
        public EventInfoType type;

        public EventInfo()
        {

        }
        public EventInfo(int championship, int level)
        {
            this.championship = championship;
            this.level = level;
        }
    }

    /// <summary>
    /// Catalogue entry for a championship. The static current field is one process-wide selection
    /// shared by every instance, and callers change it through Current.
    /// </summary>
    public class ChampionshipInfo : Info
    {
        [Sqo.Attributes.Ignore]
        private static ChampionshipInfo current;
        public string championshipName;
        public string logo;
        public int[] points;
        public int[] positionEarnings;

        [Sqo.Attributes.Ignore]
        public static ChampionshipInfo Current
        {
            get { return current; }
            set { current = value; }
        }
        [Sqo.Attributes.Ignore]
        public static int CurrentOID
        {
            get 
            {
                if (current != null)
                    return current.OID;
                return 0;
            }
        }
    }

    /// <summary>
    /// Catalogue entry for one level, with reward and scoring tuning. The field initialisers give
    /// defaults that stay in place unless a caller overwrites them.
    /// </summary>
    public class LevelInfo : Info
    {
        [Sqo.Attributes.Ignore]
        private static LevelInfo current;
        public string prefab;
        public string levelName;
        [Sqo.Attributes.Index]
        public bool unlocked;
        public int allowedTime;
        /// <summary>
        /// The default table has 12 entries, descending from 10000 to 500 and then 0 for the last
        /// three. DragResults also allocates 12 positions.
        /// </summary>
        public int[] positionEarnings = new int[12] { 10000, 7500, 5000, 2500, 2000, 1500, 1000, 500, 250, 0, 0, 0 };
        public int sponsorshipEarningsMax = 10000;
        public int maxDamageLoss = 5000;
        public float damageOffset = 1f;
        public int fastestDragAward = 500;
        public int longestLeadAward = 500;
        public int crowdFavouriteAward = 500;
        public float sponsorshipMultiplier = 0.1f;
        public float multiplier_flame = 0.1f;
        public float decrease_flame = 100f;
        public float[] minSplit;
        public int maxFreestyleScore;
        public int minFreestyleScore;
        public int minDragScore;
        public int maxDragScore;
        [Sqo.Attributes.Ignore]
        public float MinDragTime
        {
            get { return minSplit[0] + minSplit[1] + minSplit[2]; }
        }
        public int overtime;
        public float difficulty;
        public int championship;
        public string leaderboard;
        [Sqo.Attributes.Ignore]
        public static LevelInfo Current
        {
            get { return current; }
            set { current = value; }
        }
        [Sqo.Attributes.Ignore]
        public static int CurrentOID
        {
            get
            {
                if (current != null)
                    return current.OID;
                return 0;
            }
        }
        /// <summary>
        /// These prefixes are static and mutable, so a change affects every level in the process.
        /// </summary>
        public static string leaderboardDragPrefix = "DRAG";
        public static string leaderboardFreestylePrefix = "FREESTYLE";
    }

    /// <summary>
    /// The members have implicit values 0 to 4 in the order listed.
    /// </summary>
    public enum UpgradeType
    {
        Engine,
        Intake,
        Exhaust,
        Transmission,
        Suspension
    }

    /// <summary>
    /// The members have implicit values 0 to 3 in the order listed.
    /// </summary>
    public enum UpgradeIndex
    {
        First,
        Second,
        Third,
        Fourth
    }

    public class UpgradeInfo : Info
    {
        [Sqo.Attributes.Index]
        public int type;
        [Sqo.Attributes.Index]
        public int index;
        public string displayName;
        public string prefab;
        [Sqo.Attributes.Ignore]
        public string PrefabIcon { get { if (prefab_icon == null || prefab_icon.Trim().Length == 0) return prefab; return prefab_icon; } }
        public string prefab_icon;
        public bool unlocked;
        public int cost;
        public int horsepower;
        public float inAppPrice;
        public int purchaseKey;

        public float listScale;
        public float listYOffest;

        /// <summary>
        /// Matches on the index field, not on OID. A null array returns false. A null element
        /// inside a non-null array throws when its index is read.
        /// </summary>
        public static bool Contains(UpgradeInfo[] upgradeInfoArray, int index)
        {
            if(upgradeInfoArray != null)
            {
                foreach(UpgradeInfo u in upgradeInfoArray)
                {
                    if(u.index == index)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Has an OID but does not derive from Info, so the InfoExtensions helpers cannot be used on
    /// arrays of it.
    /// </summary>
    public class PhysicSetting
    {
        public int OID { get; set; }
        public string name;
        public float[] aR;
        public float[] aF;
        public float[] bR;
        public float[] bF;
    }

    /// <summary>
    /// Also outside the Info hierarchy, holding the mesh arrays as jagged and flat short arrays
    /// plus a single float.
    /// </summary>
    public class DamageInfo
    {
        public int OID { get; set; }
        public short[][] triangles;
        public short[] trianglesLength;
        public float lowestPoint;
    }
    #endregion
}
namespace GameEntities
{
    /// <summary>
    /// Each method allocates an int array the same length as its source and copies one id per
    /// record, keeping order and duplicates. An empty source gives an empty array, and a null
    /// source throws on source.Length.
    /// </summary>
    public static class InfoExtensions
    {
        /// <summary>
        /// For example, records with truck values 3, 7 and 3 give {3, 7, 3}.
        /// </summary>
        public static int[] ToTrucks(this TruckUnlocked[] source)
        {
            int[] result = new int[source.Length];
            int i = 0;
            foreach (TruckUnlocked t in source)
            {
                result[i] = t.truck;
                i++;
            }
            return result;
        }
        /// <summary>
        /// This overload and the next share a name and are chosen by the element type of the array
        /// they are called on.
        /// </summary>
        public static int[] ToUpgrades(this UpgradeUnlocked[] source)
        {
            int[] result = new int[source.Length];
            int i = 0;
            foreach (UpgradeUnlocked u in source)
            {
                result[i] = u.upgrade;
                i++;
            }
            return result;
        }
        public static int[] ToUpgrades(this UpgradeAttached[] source)
        {
            int[] result = new int[source.Length];
            int i = 0;
            foreach (UpgradeAttached u in source)
            {
                result[i] = u.upgrade;
                i++;
            }
            return result;
        }
        public static int[] ToLevels(this LevelUnlocked[] source)
        {
            int[] result = new int[source.Length];
            int i = 0;
            foreach (LevelUnlocked l in source)
            {
                result[i] = l.level;
                i++;
            }
            return result;
        }



    }

    #region GameEntities
    #region System
    /// <summary>
    /// Base for the unlock and attachment records. iapIdent carries the Sqo Index attribute, and
    /// the subclasses add their own id fields.
    /// </summary>
    public class UnlockInfo
    {
        public int OID { get; set; }
        [Sqo.Attributes.Index]
        public int iapIdent;
    }
    public class LevelUnlocked : UnlockInfo
    {
        public int level;

        public LevelUnlocked()
        {
        }
        public LevelUnlocked(int level)
        {
            this.level = level;
        }
    }

    /// <summary>
    /// A named event record. evt is indexed, and created is a float rather than a DateTime.
    /// </summary>
    public class SystemEvent
    {
        public int OID { get; set; }
        [Sqo.Attributes.Index]
        public string evt;
        public int id;
        public float created;
        public SystemEvent()
        {

        }
    }
    /// <summary>
    /// Holds one value in whichever typed slot the caller uses. The other slots keep their
    /// defaults, the empty string or zero, so a reader must know which slot was written.
    /// </summary>
    public class SystemProperty
    {
        public int OID { get; set; }
        public float created;
        public string valString = string.Empty;
        public int valInt = default(int);
        public float valFloat = default(float);
        public bool valBool = default(bool);
        public long valLong = default(long);
    }
    public class Profile
    {
        public int OID { get; set; }
        [Sqo.Attributes.Index]
        public string name;
        [Sqo.Attributes.Ignore]
        public int cash
        {
            get { return _cash; }
            set { _cash = UnityEngine.Mathf.Clamp(value, 0, value); }
        }
        /// <summary>
        /// The stored backing field. Writing _cash directly skips the clamp in cash.
        /// </summary>
        public int _cash;
        public int truck { get; set; }
        public int level { get; set; }
        public int championship { get; set; }
        [Sqo.Attributes.Ignore]
        public string Cash { get { return cash.ToString("c0"); } }
        #region Methods
        public void AddCash(int val)
        {
            this.cash += val;
        }
        #endregion
    }
    /// <summary>
    /// Records that a truck is unlocked. The int constructor sets only truck, leaving unlockTime at
    /// 0 and purchaseKey null.
    /// </summary>
    public class TruckUnlocked : UnlockInfo
    {
        public int truck;
        public float unlockTime;
        public string purchaseKey;

        public TruckUnlocked()
        {
        }
        public TruckUnlocked(int truck)
        {
            this.truck = truck;
        }
    }
    /// <summary>
    /// Unlock record for one upgrade on one truck. truck, type and index are indexed for lookups,
    /// while upgrade holds the upgrade's id that ToUpgrades extracts.
    /// </summary>
    public class UpgradeUnlocked : UnlockInfo
    {
        [Sqo.Attributes.Index]
        public int truck;
        public int upgrade;
        public float unlockTime;
        public string purchaseKey;
        [Sqo.Attributes.Index]
        public int type;
        [Sqo.Attributes.Index]
        public int index;

        public UpgradeUnlocked()
        {
        }
        public UpgradeUnlocked(int truck, int upgrade, int type, int index)
        {
            this.truck = truck;
            this.upgrade = upgrade;
            this.type = type;
            this.index = index;
        }
    }
    /// <summary>
    /// Same shape as UpgradeUnlocked, but a separate type, so unlocked and attached upgrades are
    /// stored and queried independently.
    /// </summary>
    public class UpgradeAttached : UnlockInfo
    {
        [Sqo.Attributes.Index]
        public int truck;
        [Sqo.Attributes.Index]
        public int type;
        [Sqo.Attributes.Index]
        public int index;
        public int upgrade;

        public UpgradeAttached()
        {
        }
        public UpgradeAttached(int truck, int upgrade, int type, int index)
        {
            this.truck = truck;
            this.upgrade = upgrade;
            this.type = type;
            this.index = index;
        }
    }

    /// <summary>
    /// The two-argument constructor stores the championshipResults argument in results. The points,
    /// difficulty values and isPlayer stay at their defaults.
    /// </summary>
    public class ChampionshipEntrant
    {
        public int OID { get; set; }
        public int results;
        public int truck;
        public int points;
        public bool isPlayer;
        public float difficulty;
        public float prevDifficulty;
        
        public ChampionshipEntrant()
        {
        }
        public ChampionshipEntrant(int championshipResults, int truck)
        {
            this.results = championshipResults;
            this.truck = truck;
        }
    }
    /// <summary>
    /// The sized constructor allocates a zero-filled events array. The parameterless one leaves
    /// events null.
    /// </summary>
    public class ChampionshipProgress
    {
        public int OID { get; set; }
        public int championship;
        public int[] events;
        
        public ChampionshipProgress()
        {
        }

        public ChampionshipProgress(int eventCount)
        {
            events = new int[eventCount];
        }
    }

    /// <summary>
    /// The float-to-long cast truncates toward zero, so 12.9 is stored as 12 and -3.7 as -3.
    /// </summary>
    public class LeaderboardResult
    {
        public int OID { get; set; }
        public string key;
        public long val;
        public bool ascending;

        public LeaderboardResult()
        {
        }
        public LeaderboardResult(string key, float val, bool ascending)
        {
            this.key = key;
            this.val = (long)val;
            this.ascending = ascending;
        }
    }

    /// <summary>
    /// The championship constructor sets started to the local wall-clock time and finished to
    /// DateTime.MaxValue. The parameterless constructor leaves both at DateTime.MinValue.
    /// </summary>
    public class ChampionshipResults
    {
        public int OID { get; set; }
        public int nextEvent;
        public DateTime started;
        public DateTime finished;
        public int championship;
        public int truck;

        public ChampionshipResults()
        {

        }
        public ChampionshipResults(int championship)
        {
            started = DateTime.Now;
            finished = DateTime.MaxValue;
            this.championship = championship;
        }
    }

    /// <summary>
    /// Base for per-level results. The two-argument constructor stamps started with Time.fixedTime,
    /// which is in-game seconds at the last fixed step, not a wall-clock date. positions stays null
    /// unless a subclass or caller sets it.
    /// </summary>
    public class Results
    {
        public int OID { get; set; }
        public float started;
        public float finished;
        public int championship;
        public int level;
        public int[] positions { get; set;}

        public Results()
        {
        }
        public Results(int championship, int level)
        {
            this.championship = championship;
            this.level = level;
            this.started = UnityEngine.Time.fixedTime;
        }

    }
    /// <summary>
    /// Both constructors allocate 12 zeroed positions. The two-argument one repeats the base
    /// assignments instead of chaining to the base constructor, so a change to
    /// Results(championship, level) is not picked up here.
    /// </summary>
    public class DragResults : Results
    {
        public DragResults()
        {
            this.positions = new int[12];
        }
        public DragResults(int championship, int level)
        {
            this.championship = championship;
            this.level = level;
            this.started = UnityEngine.Time.fixedTime;
            this.positions = new int[12];
        }
    }
    /// <summary>
    /// Unlike DragResults, neither constructor allocates positions, so it stays null.
    /// </summary>
    public class FreestyleResults : Results
    {
        public FreestyleResults()
        {
        }
        public FreestyleResults(int championship, int level)
        {
            this.championship = championship;
            this.level = level;
            this.started = UnityEngine.Time.fixedTime;
        }
    }
    public class FreestyleResult : Result
    {
        public int points;
    }
    /// <summary>
    /// The constructor copies results.OID, so the DragResults should already have its OID. A fresh
    /// object still holds 0. roundType is not copied and stays Qualify.
    /// </summary>
    public class DragRound
    {
        public int OID { get; set; }
        public int results;
        public int level;
        public FixtureRoundType roundType;
        
        public DragRound()
        {
        }
        public DragRound(DragResults results)
        {
            this.results = results.OID;
            this.level = results.level;
        }

    }
    /// <summary>
    /// The constructor copies the round's OID, results, roundType and level, and starts splits at
    /// three zeros. isPlayer, truck and opponent keep their defaults.
    /// </summary>
    public class DragResult : Result
    {
        public int round;
        [Sqo.Attributes.Index]
        public float[] splits;
        public int opponent;
        public FixtureRoundType roundType;
        [Sqo.Attributes.Index]
        public int score;
        [Sqo.Attributes.Index]
        public float splitTotal;
        public bool leader;
        public float leadTime;
        public float reactionTime;
        
        public DragResult()
        {
        }
        public DragResult(DragRound round)
        {
            this.round = round.OID;
            this.splits = new float[] { 0, 0, 0 };
            this.results = round.results;
            this.roundType = round.roundType;
            this.level = round.level;
        }
        [Sqo.Attributes.Ignore]
        public float Total {
            get { 
                float total = 0;
                if (this.splits != null)
                {
                    foreach (float split in splits)
                    {
                        total += split;
                    }
                }
                return total;
            } 
        }
    }

    /// <summary>
    /// Base for per-race results. The two-argument constructor sets truck and copies results.OID,
    /// but does not set level or isPlayer.
    /// </summary>
    public class Result
    {
        public bool isPlayer;
        public int results;
        [Sqo.Attributes.Index]
        public int level;

        public Result()
        {
        }
        public Result(int truck, Results results)
        {
            this.truck = truck;
            this.results = results.OID;
        }

        public int OID { get; set; }
        public int position { get; set; }
        public int truck { get; set; }
    }
    #endregion
    /// <summary>
    /// Holds an address string and a banned flag with its own OID.
    /// </summary>
    public class NetworkAddress
    {
        public int OID { get; set; }
        public string ipAddress;
        public bool banned;

        public NetworkAddress()
        {
        }
    }

    /// <summary>
    /// The constructor stamps dateTime with DateTime.Now.ToString(), which follows the current
    /// culture, so the string format varies by device.
    /// </summary>
    public class ReplayData
    {
        public int OID { get; set; }
        public string name;
        public string level;
        public int snapsPerSecond;
        public int lastSnap;
        public string dateTime;
        public ReplayRootData[] roots;
        public ReplaySoundData[] sounds;
        public ReplayData()
        {
            this.dateTime = DateTime.Now.ToString();
        }
    }
    /// <summary>
    /// One recorded root object. replayOID is indexed to find the roots of a replay, and the
    /// rotation is kept as four separate X, Y, Z and W floats.
    /// </summary>
    public class ReplayRootData
    {
        public int OID { get;set; }
        [Sqo.Attributes.Index]
        public int replayOID;
        public string prefab;
        public int firstFrame;
        public int lastFrame;

        //Transform
        public float positionX;
        public float positionY;
        public float positionZ;
        public float rotationX;
        public float rotationY;
        public float rotationZ;
        public float rotationW;
        public bool isStatic;

        public ReplayObjectData[] objects;
        public ReplayRigidBodyData[] rigidbodies;

        public ReplayDamageData[][] damageArrays;

        public ReplayRootData()
        {

        }
    }
    /// <summary>
    /// Velocity and angular values are split into one array per axis. Any code that combines them
    /// by index relies on the six arrays having equal lengths.
    /// </summary>
    public class ReplayRigidBodyData
    {
        public int OID { get; set; }
        public float[] velX;
        public float[] velY;
        public float[] velZ;
        public float[] angX;
        public float[] angY;
        public float[] angZ;

        public ReplayRigidBodyData()
        {
        }
    }
    /// <summary>
    /// Per-object tracks, with one array per position and rotation component. replayRootOID is
    /// indexed to look up the objects of a root, and damageAnimationSpeed defaults to 1.
    /// </summary>
    public class ReplayObjectData
    {
        public int OID { get;set; }
        [Sqo.Attributes.Index]
        public int replayRootOID;
        public int objectID;
        public float[] positionX;
        public float[] positionY;
        public float[] positionZ;
        public float[] rotationX;
        public float[] rotationY;
        public float[] rotationZ;
        public float[] rotationW;

        public ReplayContinuousSoundData[] continuousSounds;

        public float damageAnimationSpeed = 1f;

        public ReplayObjectData()
        {

        }
    }
    //Used for storing purchase states
    public class IAPInfo
    {
        public int OID { get;set; }
        [Sqo.Attributes.Index]
        public int productIdentifier;
        public bool available;
    }

    /// <summary>
    /// volume, pitch and snap are parallel arrays. clip is excluded from storage, so it is null
    /// after loading until a caller assigns it.
    /// </summary>
    public class ReplayContinuousSoundData
    {
        public int OID { get; set; }
        public string soundPath;
        public int rolloffMode;
        public float minDist;
        public float maxDist;
        public float[] volume;
        public float[] pitch;
        public int[] snap;

        [Sqo.Attributes.Ignore]
        public UnityEngine.AudioClip clip;

        public ReplayContinuousSoundData()
        {
        }
    }

    public class ReplaySoundData
    {
        public int OID { get; set; }
        public string soundPath;
        public int snap;
        public float playbackTime;
        public float positionX;
        public float positionY;
        public float positionZ;
        public float volume;
        public float pitch;
        public int rolloffMode;
        public float minDist;
        public float maxDist;

        [Sqo.Attributes.Ignore]
        public UnityEngine.AudioClip clip;

        public ReplaySoundData()
        {
		 
        }
        /// <summary>
        /// The short parameters v, p, roll, min and max fill volume, pitch, rolloffMode, minDist
        /// and maxDist. snap is not set and stays 0.
        /// </summary>
        public ReplaySoundData(string path, float positionX, float positionY, float positionZ, float v, float p, int roll, float min, float max, float playbackTime)
        {
            this.soundPath = path;
            this.positionX = positionX;
            this.positionY = positionY;
            this.positionZ = positionZ;
            this.volume = v;
            this.pitch = p;
            this.rolloffMode = roll;
            this.minDist = min;
            this.maxDist = max;
            this.playbackTime = playbackTime;
        }
    }

    /// <summary>
    /// Recorded damage for one snapshot. Fields marked Ignore, such as piece, lastPos and
    /// targetRot, hold only in-memory state and are not stored.
    /// </summary>
    public class ReplayDamageData
    {
        public int OID { get; set; }
        public int snapshot;
        public float[] posX;
        public float[] posY;
        public float[] posZ;
        public short[] triangles;
        public float[] posObjX;
        public float[] posObjY;
        public float[] posObjZ;
        public float[] rotObjX;
        public float[] rotObjY;
        public float[] rotObjZ;
        public float[] rotObjW;

        //Forces
        public float initialTorqueX;
        public float initialTorqueY;
        public float initialTorqueZ;
        public float dirX;
        public float dirY;
        public float dirZ;

        [Sqo.Attributes.Ignore]
        public bool lastDirection;
        public float power;
        public float deformRadius;
        public float damageRadius;
        public float normalX;
        public float normalY;
        public float normalZ;
        public float velX;
        public float velY;
        public float velZ;

        [Sqo.Attributes.Ignore]
        public UnityEngine.Transform piece;
        [Sqo.Attributes.Ignore]
        public UnityEngine.Vector3 lastPos;
        [Sqo.Attributes.Ignore]
        public UnityEngine.Quaternion lastRot;
        [Sqo.Attributes.Ignore]
        public UnityEngine.Vector3 targetPos;
        [Sqo.Attributes.Ignore]
        public UnityEngine.Quaternion targetRot;

        public ReplayDamageData()
        {
        }

        /// <summary>
        /// Splits pos into three parallel arrays. For example, (1,2,3) and (4,5,6) give posX {1,4},
        /// posY {2,5} and posZ {3,6}. An empty pos gives empty arrays, and a null pos throws.
        /// triangles, the object pose arrays and the initial torque are not set here.
        /// </summary>
        public ReplayDamageData(int snap, UnityEngine.Vector3[] pos, UnityEngine.Vector3 dir, float pow, float def, float dam, UnityEngine.Vector3 normal, UnityEngine.Vector3 vel)
        {
            this.snapshot = snap;
            this.posX = new float[pos.Length];
            this.posY = new float[pos.Length];
            this.posZ = new float[pos.Length];

            for (int i = 0; i < pos.Length; i++)
            {
                posX[i] = pos[i].x;
                posY[i] = pos[i].y;
                posZ[i] = pos[i].z;
            }

            this.dirX = dir.x;
            this.dirY = dir.y;
            this.dirZ = dir.z;
            this.power = pow;
            this.deformRadius = def;
            this.damageRadius = dam;
            this.normalX = normal.x;
            this.normalY = normal.y;
            this.normalZ = normal.z;
            this.velX = vel.x;
            this.velY = vel.y;
            this.velZ = vel.z;

        }
    }

    /// <summary>
    /// Qualify is member 0, so DragRound and DragResult records whose roundType is never assigned
    /// read as Qualify.
    /// </summary>
    public enum FixtureRoundType
    {
        Qualify,
        SemiFinal1,
        SemiFinal2,
        Final,
        Finished
    }
    #endregion
}
