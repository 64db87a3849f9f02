/*
 * Holds one truck's display names, body placement as separate position and rotation floats, a
 * jagged array of upgrade prefab names, and unlock, difficulty and purchase data. Cost turns the
 * integer cost into display text, and the fields are read or written through reflection.
 */
using System.Reflection;
using System.Globalization;

namespace GameEntities
{
	public class TruckInfo : Info
	{
		//properties
		public string displayName;
		public string body;
		public int damageOID;
		public string chassis;
		public string logo;
		public float bodyPositionX;
		public float bodyPositionY;
		public float bodyPositionZ;
		public float bodyRotationX;
		public float bodyRotationY;
		public float bodyRotationZ;
		public string[][] upgradePrefab;
		public int index;

		public int horsepower;
		public bool unlocked;

		public string inappPrice;
		public float difficulty;

		public float prevDifficulty;
		public bool isInApp;
		public int purchaseKey;

		public int cost;

		/// <summary>
		/// A new NumberFormatInfo is culture-independent, so Cost gives the same text whatever the
		/// current culture is.
		/// </summary>
		NumberFormatInfo nfi = new NumberFormatInfo();

		public int points;

		public TruckInfo()
		{
		}

		/// <summary>
		/// The c0 format means currency with no decimal places, so a cost of 1500 shows no
		/// fraction, with the symbol and grouping taken from nfi.
		/// </summary>
		public string Cost { get { return cost.ToString("c0", nfi); } }

		public override string ToString()
		{
			return string.Format("[TruckInfo: displayName={0}, body={1}, damageOID={2}, chassis={3}, logo={4}, bodyPositionX={5}, bodyPositionY={6}, bodyPositionZ={7}, bodyRotationX={8}, bodyRotationY={9}, bodyRotationZ={10}, upgradePrefab={11}, index={12}, horsepower={13}, unlocked={14}, inappPrice={15}, prevDifficulty={16}, isInApp={17}, purchaseKey={18}, cost={19}, nfi={20}, points={21}, Cost={22}]", displayName, body, damageOID, chassis, logo, bodyPositionX, bodyPositionY, bodyPositionZ, bodyRotationX, bodyRotationY, bodyRotationZ, upgradePrefab, index, horsepower, unlocked, inappPrice, prevDifficulty, isInApp, purchaseKey, cost, nfi, points, Cost);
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
