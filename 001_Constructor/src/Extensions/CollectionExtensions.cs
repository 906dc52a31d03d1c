/*
 * Adds an item to any collection and hands the same item back for chaining.
 */
using System.Collections.Generic;
using DDSPanel;

namespace Constructor.Extensions
{
	public static class CollectionExtensions
	{
		public static T AddAndReturn<T>(this ICollection<T> collection, T item)
		{
			collection.Add(item);
			return item;
		}
	}
}
