using System.Collections.Generic;

namespace Constructor.Utilities
{
	/// <summary>
	/// A collection of miscellaneous extension methods
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// Add the item to the collection, and return it
		/// </summary>
		/// <typeparam name="T">The type of thing being added</typeparam>
		/// <param name="collection">The collection being added to</param>
		/// <param name="item">The item to add</param>
		/// <returns>The item we just added</returns>
		public static T AddAndReturn<T>(this ICollection<T> collection, T item)
		{
			// Returns the same item that was passed in, so a new child can be added and then used
			// in one expression.
			collection.Add(item);
			return item;
		}
	}
}
