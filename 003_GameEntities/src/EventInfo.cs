/*
 * Links an event to championship and level ints and tags it Drag or Freestyle; the two-argument
 * constructor leaves type at Drag, its zero default.
 */
using System.Reflection;

namespace GameEntities
{
	public enum EventInfoType
	{
		Drag,
		Freestyle
	}

	public class EventInfo : Info
	{
		public int championship;
		public int level;
		public EventInfoType type;

		public EventInfo()
		{
		}

		public EventInfo(int championship, int level) {
			this.championship = championship;
			this.level = level;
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
