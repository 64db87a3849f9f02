/*
 * Groups a setting name with two pairs of float arrays, named aR/aF and bR/bF, each field read or
 * written through reflection.
 */
using System.Reflection;

namespace GameEntities
{
	public class PhysicSetting : Info
	{
		public string name;

		//RigidbodyInes
		public float[] aR;
		public float[] aF;

		//PhysicsWheels
		public float[] bR;
		public float[] bF;

		public PhysicSetting()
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
