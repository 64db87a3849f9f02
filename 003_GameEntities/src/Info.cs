using System.Diagnostics;
using System.Reflection;

namespace GameEntities
{
	/// <summary>
	/// Base for all data records; GetValue and SetValue read and write fields by reflection.
	/// </summary>
	public class Info
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int compareValue;

		public int OID
		{
			get => compareValue;
			set => compareValue = value;
		}

		/// <summary>
		/// The field must be declared on this object's type, or reflection throws.
		/// </summary>
		public object GetValue(FieldInfo field)
		{
			return field.GetValue(this);
		}

		public void SetValue(FieldInfo field, object value)
		{
			field.SetValue(this, value);
		}
	}
}
