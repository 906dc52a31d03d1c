/*
 * Finds a collection or object property by Id among a node's children. When none exists, it
 * creates a new property with that Id and attaches it, so callers get an existing or a fresh
 * property from one call.
 */
using Constructor.Projects;
using System.Linq;

namespace Constructor.PropertyNodes
{
	static class InitialPropertyGetter
	{
		public static CollectionProperty GetCollectionProperty(IProjectOrProjectNode parent, string id)
		{
			// If several children share the Id, the first one wins.
			var property = PropertyGetter.GetAllCollectionProperties(parent).FirstOrDefault(x => x.Id == id);

			if (property == null) property = parent.StandardAddChild(new CollectionProperty() { Id = id }, false);

			return property;
		}

		public static ObjectProperty GetObjectProperty(IProjectOrProjectNode parent, string id)
		{
			var property = PropertyGetter.GetAllObjectProperties(parent).FirstOrDefault(x => x.Id == id);

			if (property == null) property = parent.StandardAddChild(new ObjectProperty() { Id = id }, false);

			return property;
		}
	}
}
