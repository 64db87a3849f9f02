/*
 * Holds triangles as jagged short arrays, their lengths and a lowest point, each field read or
 * written through reflection.
 */
using System.Reflection;

namespace GameEntities
{
	public class DamageInfo : Info
	{
		public short[][] triangles;

		public short[] trianglesLength;

		public float lowestPoint;

		public DamageInfo()
		{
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
