using System.Reflection;

namespace GameEntities
{
	public class ChampionshipInfo : Info
	{
		//static fields and properties
		private static ChampionshipInfo current;

		//properties
		public string championshipName;

		public string logo;

		public int[] points;
		public int[] positionEarnings;

		public ChampionshipInfo()
		{
		}

		/// <summary>
		/// Shared by every instance and null until assigned.
		/// </summary>
		public static ChampionshipInfo Current
		{
			set { current = value; }
			get { return current; }
		}

		/// <summary>
		/// Returns 0 when nothing is current, so an OID of 0 cannot be told apart from no
		/// championship.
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

		public override string ToString()
		{
			// Arrays print as their type name, not their contents; the current championship prints
			// as its name, since its own ToString would print current again.
			return string.Format("[ChampionshipInfo: current={0}, championshipName={1}, logo={2}, points={3}, positionEarnings={4}, Current={5}, CurrentOID={6}]", current == null ? null : current.championshipName, championshipName, logo, points, positionEarnings, Current == null ? null : Current.championshipName, CurrentOID);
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
