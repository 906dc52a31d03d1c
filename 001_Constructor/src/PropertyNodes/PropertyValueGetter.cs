/*
 * Static conversion helpers for ObjectProperty: bool needs an actual boxed bool, while the integer
 * getters go through Convert and accept other numeric types.
 */
using System;

namespace Constructor.PropertyNodes
{
	public static class PropertyValueGetter
	{
		public static bool GetValueAsBool(ObjectProperty property)
			=> (bool)property.Value;
		public static long GetValueAsInt64(ObjectProperty property)
			=> Convert.ToInt64(property.Value);
		public static int GetValueAsInt32(ObjectProperty property)
			=> Convert.ToInt32(property.Value);
	}
}
