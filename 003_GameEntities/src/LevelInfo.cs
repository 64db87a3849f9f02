/*
 * Describes one level's settings, scoring limits and payouts, with defaults for earnings and
 * awards set by field initializers that SetValue can later overwrite through reflection. One level
 * can be stored as the shared static Current, and CurrentOID reports that level's OID, or 0 when
 * none is set. MinDragTime derives a total from the first three minSplit entries, and ToString
 * reads it as well.
 */
using System.Reflection;

namespace GameEntities
{
	public class LevelInfo : Info
	{
		/// <summary>
		/// These are public, static and writable, so a change here applies to every level, not just
		/// one instance.
		/// </summary>
		public static string leaderboardDragPrefix = "DRAG";
		public static string leaderboardFreestylePrefix = "FREESTYLE";
		
		//static fields and properties
		private static LevelInfo current;

		//properties
		public string prefab;

		public string levelName;
		public bool unlocked;
		public int allowedTime;
		public float[] minSplit;
		public int maxFreestyleScore;
		public int minFreestyleScore;
		public int minDragScore;
		public int maxDragScore;
		public int overtime;
		/// <summary>
		/// Twelve entries falling from 10000 to 250 and then three zeros, so positionEarnings[0] is
		/// 10000 and positionEarnings[9] onward is 0.
		/// </summary>
		public int[] positionEarnings = new int[] { 10000, 7500, 5000, 2500, 2000, 1500, 1000, 500, 250, 0, 0, 0 };
		public float difficulty;
		public int sponsorshipEarningsMax = 10000;
		public int maxDamageLoss = 5000;
		public float damageOffset = 1f;
		public int fastestDragAward = 500;
		public int longestLeadAward = 500;
		public int crowdFavouriteAward = 500;
		public float sponsorshipMultiplier = 0.1f;
		public int championship;
		public float multiplier_flame = .1f;
		public float decrease_flame = 100f;
		public string leaderboard;

		public LevelInfo()
		{

		}

		public static LevelInfo Current
		{
			set { current = value; }
			get { return current; }
		}

		/// <summary>
		/// Returns 0 instead of throwing when Current is null, so a zero result also covers a level
		/// whose OID is 0.
		/// </summary>
		public static int CurrentOID
		{
			get
			{
				if (current != null)
				{
					return current.OID;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Adds minSplit[0], minSplit[1] and minSplit[2] and ignores any later entries, e.g. {1.5,
		/// 2.0, 2.5, 9} gives 6.0; a null array or one shorter than three throws.
		/// </summary>
		public float MinDragTime
		{
			get
			{
				return minSplit[0] + minSplit[1] + minSplit[2];
			}
		}

		/// <summary>
		/// This reads MinDragTime, so it throws whenever that property does. The current level prints
		/// as its name, since its own ToString would print current again.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[LevelInfo: current={0}, prefab={1}, levelName={2}, unlocked={3}, allowedTime={4}, minSplit={5}, maxFreestyleScore={6}, minFreestyleScore={7}, minDragScore={8}, maxDragScore={9}, overtime={10}, positionEarnings={11}, difficulty={12}, sponsorshipEarningsMax={13}, maxDamageLoss={14}, damageOffset={15}, fastestDragAward={16}, longestLeadAward={17}, crowdFavouriteAward={18}, sponsorshipMultiplier={19}, championship={20}, multiplier_flame={21}, decrease_flame={22}, leaderboard={23}, leaderboardDragPrefix={24}, leaderboardFreestylePrefix={25}, Current={26}, CurrentOID={27}, MinDragTime={28}]", current == null ? null : current.levelName, prefab, levelName, unlocked, allowedTime, minSplit, maxFreestyleScore, minFreestyleScore, minDragScore, maxDragScore, overtime, positionEarnings, difficulty, sponsorshipEarningsMax, maxDamageLoss, damageOffset, fastestDragAward, longestLeadAward, crowdFavouriteAward, sponsorshipMultiplier, championship, multiplier_flame, decrease_flame, leaderboard, leaderboardDragPrefix, leaderboardFreestylePrefix, Current == null ? null : Current.levelName, CurrentOID, MinDragTime);
		}

		public new object GetValue(FieldInfo field)
		{
			return field.GetValue(this);
		}

public new void SetValue(FieldInfo field, object value)
{
    field.SetValue(this, value);
}
}
}
