/*
 * Looks up properties by Id among a node's direct ChildNodes, filtered by property type. Getters
 * built on First throw InvalidOperationException when no child matches. GetObjectProp lets the
 * caller choose between an exception and null.
 */
using Constructor.NodeBases;
using Constructor.Projects;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.PropertyNodes
{
	public static class PropertyGetter
	{
		public static IEnumerable<CollectionProperty> GetAllCollectionProperties(IProjectOrProjectNode parent)
			=> parent.ChildNodes.OfType<CollectionProperty>();
		public static IEnumerable<ObjectProperty> GetAllObjectProperties(IProjectOrProjectNode parent)
			=> parent.ChildNodes.OfType<ObjectProperty>();
		public static IEnumerable<Property> GetAllProperties(IProjectOrProjectNode parent)
			=> parent.ChildNodes.OfType<Property>();
		public static CollectionProperty GetCollectionProp(IProjectOrProjectNode parent, string id)
			=> GetAllCollectionProperties(parent).First(x => x.Id == id);
		public static ObjectProperty GetObjectProp(IProjectOrProjectNode parent, string id, bool mustExist = true)
		{
			var result = GetAllObjectProperties(parent).FirstOrDefault(x => x.Id == id);

			// With mustExist false, a missing Id returns null instead of throwing.
			if (mustExist && result == null) throw new System.NullReferenceException($"Object Property '{id}' does not exist!");

			return result;
		}
		/// <summary>
		/// Uses the default mustExist, so a missing Id throws, and the resolved value may be a
		/// user, generated or default value.
		/// </summary>
		public static object GetValue(IProjectOrProjectNode node, string id)
			=> GetObjectProp(node, id).Value;
		public static Property GetAnyProperty(ProjectOrProjectNode parent, string id)
			=> GetAllProperties(parent).First(x => x.Id == id);
		/// <summary>
		/// Example: "Red &lt;&lt;&lt;Warm" gives "Warm" and "Red" gives "Red"; with "a
		/// &lt;&lt;&lt;b &lt;&lt;&lt;c" only "b" is returned, and a null value throws on ToString.
		/// </summary>
		public static string GetCommentOrValue(IProjectOrProjectNode node, string id)
		{
			var temp = GetValue(node, id).ToString().Split(new string[] { " <<<" }, System.StringSplitOptions.None);

			return (temp.Length > 1) ? temp[1] : temp[0];
		}
	}
}
