/*
 * Base data class carrying an integer OID, hidden from the debugger, and reading or writing a
 * given field of this object by reflection.
 */
using System.Diagnostics;
using System.Reflection;

namespace GameEntities
{
	public class Info
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int oid;

		public int OID
		{
			get => oid;
			set => oid = value;
		}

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
