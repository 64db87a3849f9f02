/*
 * Describes one upgrade with its prefab names, unlock state, cost, horsepower and purchase data;
 * type and index are plain ints that UpgradeType and UpgradeIndex can name.
 */
using System.Reflection;

namespace GameEntities
{
	public enum UpgradeType
	{
		Engine,
		Intake,
		Exhaust,
		Transmission,
		Suspension,
	}

	public enum UpgradeIndex
	{
		First,
		Second,
		Third,
		Fourth,
	}

	public class UpgradeInfo : Info
	{
		public int type;
		public int index;
		public string displayName;
		public string prefab;
		public string prefab_icon;
		public bool unlocked;
		public int cost;
		public int horsepower;
		public float inAppPrice;
		public int purchaseKey;

		public float listScale;
		public float listYOffest;
	public UpgradeInfo() 
	{
	}

	public string PrefabIcon
	{
		get
		{
			// Falls back to prefab when prefab_icon is empty or only whitespace; a null
			// prefab_icon throws here.
			if (prefab_icon.Trim().Length == 0)
			{
				return prefab;
			}
			else
			{
				return prefab_icon;
			}
		}
	}

	/// <summary>
	/// Scans the array in order for a matching index, and a null array gives false; e.g. index 2 in
	/// items with indexes 0 and 2 gives true.
	/// </summary>
	public static bool Contains(UpgradeInfo[] upgradeInfoArray, int index)
	{
		if (upgradeInfoArray != null)
		{
			foreach (UpgradeInfo i in upgradeInfoArray)
			{
				if (i.index == index)
					return true;
			}
		}

		return false;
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
