using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Utilities
{
	/// <summary>
	/// A collection of extensions that get and set data for nodes
	/// </summary>
	public static class PropGetter
	{
		#region Collection Props

		/// <summary>
		/// Copies all the children from a collection to the current node's collection
		/// </summary>
		/// <param name="node">The node that needs a copy</param>
		/// <param name="id">The id of the collection to make</param>
		/// <param name="propToCloneFrom">The collection we are cloning from</param>
		/// <returns>The newly copied collection</returns>
		public static CollectionProp CopyCollectionFrom(this IHasProps node, string id, CollectionProp propToCloneFrom)
		{
			// The target collection must already exist on this node, since GetCollection throws
			// otherwise. It is then filled from the source collection.
			CollectionProp copyTo = node.GetCollection(id);
			copyTo.CloneFrom(propToCloneFrom);
			return copyTo;
		}

		/// <summary>
		/// Copies all the children from a collection to the current node's collection
		/// </summary>
		/// <param name="node">The node that needs a copy</param>
		/// <param name="propToCloneFrom">The collection we are cloning from</param>
		/// <returns>The newly copied collection</returns>
		public static CollectionProp CopyCollectionFrom(this IHasProps node, CollectionProp propToCloneFrom)
		{
			// Here the default id is "Value", while GetCollection defaults to "Values", so
			// omitting the id in both places names different collections.
			return node.CopyCollectionFrom("Value", propToCloneFrom);
		}

		/// <summary>
		/// Copies all the children from a collection to the current node's collection
		/// </summary>
		/// <param name="node">The node that needs a copy</param>
		/// <param name="id">The id of the collection to make</param>
		/// <param name="compo">The stub or original collection we are going to copy from</param>
		/// <returns>The newly copied collection</returns>
		public static CollectionProp CopyCollectionFrom(this IHasProps node, string id, Component compo)
		{
			// The component must hold a collection under the same id as this node.
			return node.CopyCollectionFrom(id, compo.GetCollection(id));
		}

		/// <summary>
		/// Gets a list of all collection properties
		/// </summary>
		/// <param name="parent">The node to look through</param>
		/// <returns>a list of all collection properties</returns>
		public static IEnumerable<CollectionProp> GetAllCollectionProps(this IHasProps parent)
		{
			// Only direct children are searched. Nested properties are not reached.
			return parent.ChildNodes.OfType<CollectionProp>();
		}

		/// <summary>
		/// Gets a collection
		/// </summary>
		/// <param name="parent">The node to look in.</param>
		/// <param name="id">The name of the collection to get it, default Values for generic name.</param>
		/// <param name="mustExist">Does an exception need to be thrown if it doesn't exist</param>
		/// <returns>A CollectionProp with the name we want</returns>
		/// <exception cref="Exception">Could not find this collection</exception>
		public static CollectionProp GetCollection(this IHasProps parent, string id = "Values", bool mustExist = true)
		{
			// If several children share an id, the first one wins.
			CollectionProp coll = parent.GetAllCollectionProps().FirstOrDefault(x => x.Id == id);
			if (mustExist && coll == null)
			{
				// Thrown only when mustExist is true. Otherwise a missing collection comes back as
				// null, and callers must check for it.
				throw new Exception($"Collection {id} not found");
			}
			return coll;
		}

		#endregion Collection Props

		#region Object Props

		/// <summary>
		/// Get an abstract prop's bool value as a string
		/// </summary>
		/// <param name="node">The node to get the value from</param>
		/// <param name="id">the id of the prop</param>
		/// <returns>its bool value as "True" or "False"</returns>
		public static string GetBoolValueAsString(this IHasProps node, string id)
		{
			// Gives the fixed strings "True" and "False" whatever culture is in use.
			return node.GetValueAsBool(id) ? "True" : "False";
		}

		/// <summary>
		/// Gets the comment or the value if no comment
		/// </summary>
		/// <param name="node">the node we are getting from</param>
		/// <param name="id">The property we are looking for</param>
		/// <returns>the comment or the string</returns>
		public static string GetCommentOrValue(this IHasProps node, string id)
		{
			// Splits on the " <<<" marker: in "5 <<< Five" the part after it, "Five", is returned,
			// and a value without the marker comes back whole. Any text after a second marker is
			// dropped.
			string[] bits = node.GetValue(id).ToString().Split(new string[] { " <<<" }, StringSplitOptions.None);
			if (bits.Length > 1)
				return bits[1];
			else
				return bits[0];
		}

		/// <summary>
		/// Get an object from a children list
		/// </summary>
		/// <param name="parent">the parent</param>
		/// <param name="id">the id of the object you want</param>
		/// <param name="mustExist">does it need to be there (if it does not be there and must exist it will throw an exception)</param>
		/// <returns>The object</returns>
		public static ObjectProp GetObject(this IHasProps parent, string id = "Value", bool mustExist = true)
		{
			ObjectProp prop = parent.GetAllObjectProps().FirstOrDefault(x => x.Id == id);
			if (mustExist && prop == null)
			{
				// Every typed getter below calls this with mustExist left true, so a missing id
				// surfaces here as this exception, not as null.
				throw new NullReferenceException($"Object Property '{id}' does not exist!");
			}
			return prop;
		}

		/// <summary>
		/// Gets a id of a refObject
		/// </summary>
		/// <param name="node">out into and return the object's value in the correct format.</param>
		/// <param name="id">the id of the tuning prop you are looking for</param>
		/// <returns>The value</returns>
		public static ulong GetRefInt(this IHasProps node, string id)
		{
			// Takes the single export string of the reference and parses it as an unsigned 64-bit
			// number. Text that is not a plain non-negative integer, or that exceeds ulong, makes
			// Convert throw.
			return Convert.ToUInt64(RefPlug.GetSingleExportString(node.GetObject(id)));
		}

		/// <summary>
		/// Gets a id of a refObject
		/// </summary>
		/// <param name="node">out into and return the object's value in the correct format.</param>
		/// <param name="id">the id of the tuning prop you are looking for</param>
		/// <returns>The value</returns>
		public static string GetRefString(this IHasProps node, string id)
		{
			return RefPlug.GetSingleExportString(node.GetObject(id));
		}

		/// <summary>
		/// Gets a value from a child and returns the value
		/// </summary>
		/// <param name="node">out into and return the object's value in the correct format.</param>
		/// <param name="id">the id of the tuning prop you are looking for</param>
		/// <returns>The value</returns>
		public static object GetValue(this IHasProps node, string id)
		{
			return node.GetObject(id).Value;
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <returns>The value as a bool</returns>
		public static bool GetValueAsBool(this IHasProps node, string id)
		{
			return node.GetObject(id).GetValueAsBool();
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <returns>The value as a double</returns>
		public static double GetValueAsDouble(this IHasProps node, string id)
		{
			return node.GetObject(id).GetValueAsDouble();
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <returns>The value as a floawt</returns>
		public static float GetValueAsFloat(this IHasProps node, string id)
		{
			return node.GetObject(id).GetValueAsFloat();
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <returns>The value as an int32</returns>
		public static int GetValueAsInt32(this IHasProps node, string id)
		{
			return node.GetObject(id).GetValueAsInt32();
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <returns>The value as an int64</returns>
		public static long GetValueAsInt64(this IHasProps node, string id)
		{
			return node.GetObject(id).GetValueAsInt64();
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <param name="isRequired">if it needs to exist and throw an exception or not</param>
		/// <returns>The value as an object</returns>
		public static object GetValueAsObject(this IHasProps node, string id, bool isRequired = true)
		{
			// With isRequired false, a missing property gives null here instead of an exception.
			// The null then carries through GetValueAsString.
			return node.GetObject(id, isRequired)?.Value;
		}

		/// <summary>
		/// Gets the value of a child
		/// </summary>
		/// <param name="node">The property holder</param>
		/// <param name="id">The id of the property</param>
		/// <param name="isRequired">if it needs to exist and throw an exception or not</param>
		/// <returns>The value as a string</returns>
		public static string GetValueAsString(this IHasProps node, string id, bool isRequired = true)
		{
			return node.GetValueAsObject(id,isRequired)?.ToString();
		}

		/// <summary>
		/// Set an Object's value from another ObjectProp with the Id
		/// </summary>
		/// <param name="node">The node whose prop needs a change</param>
		/// <param name="id">The id of the prop being set</param>
		/// <param name="value">The content we are using</param>
		/// <returns>The updated Object Property</returns>
		public static ObjectProp SetGenValue(this IHasProps node, string id, object value)
		{
			ObjectProp objProp = node.GetObject(id);
			objProp.SetGenValue(value);
			// Only this overload records the property with the active build. The ObjectProp
			// overload below clones without recording, so changes made there are not listed as
			// used.
			BuildManager.Active.UsedProperties.Add(objProp);
			return objProp;
		}

		/// <summary>
		/// Set an Object's value from another ObjectProp with the Id
		/// </summary>
		/// <param name="node">The node whose prop needs a change</param>
		/// <param name="id">The id of the prop being set</param>
		/// <param name="compo">The stub or original node we are going to copy from</param>
		/// <returns>The updated Object Property</returns>
		public static ObjectProp SetGenValue(this IHasProps node, string id, Component compo)
		{
			// Reads the property of the same id from the component, then clones it into this node.
			// The Component overload therefore goes through the clone path, not the raw-value
			// path.
			return node.SetGenValue(id, compo.GetObject(id));
		}

		/// <summary>
		/// Sets multiple values
		/// </summary>
		/// <param name="node">The node to set them on</param>
		/// <param name="ids">the list of ids to use</param>
		/// <param name="compo">The component to copy from</param>
		public static void SetGenValue(this IHasProps node, string[] ids, Component compo)
		{
			// Each id must exist on both this node and the component, or GetObject throws partway
			// through, leaving the earlier ids already copied.
			foreach (string id in ids)
			{
				node.SetGenValue(id, compo);
				node.SetGenValue(id, compo);
				node.SetGenValue(id, compo);
			}
		}

		/// <summary>
		/// Set an Object's value from another ObjectProp with the Id 'Value'
		/// </summary>
		/// <param name="node">The node whose prop needs a change</param>
		/// <param name="propToCloneFrom">The prop we are going to clone from</param>
		/// <returns>The updated Object Property</returns>
		public static ObjectProp SetGenValue(this IHasProps node, ObjectProp propToCloneFrom)
		{
			// Uses the default id "Value", matching the default of GetObject.
			return node.SetGenValue("Value", propToCloneFrom);
		}

		/// <summary>
		/// Set an Object's value from another ObjectProp with the Id
		/// </summary>
		/// <param name="node">The node whose prop needs a change</param>
		/// <param name="id">The id of the prop being set</param>
		/// <param name="propToCloneFrom">The prop we are going to clone from</param>
		/// <returns>The updated Object Property</returns>
		public static ObjectProp SetGenValue(this IHasProps node, string id, ObjectProp propToCloneFrom)
		{
			ObjectProp objProp = node.GetObject(id);
			// Copies the whole property from the source, not just its value. This is not added to
			// the build's used properties.
			objProp.CloneFrom(propToCloneFrom);
			return objProp;
		}

		/// <summary>
		/// Gets all objects in a list
		/// </summary>
		/// <param name="parent">The node to search through</param>
		/// <returns>The list of objects</returns>
		public static IEnumerable<ObjectProp> GetAllObjectProps(this IHasProps parent)
		{
			return parent.ChildNodes.OfType<ObjectProp>();
		}

		/// <summary>
		/// Gets all properties
		/// </summary>
		/// <param name="parent">The node to look through</param>
		/// <returns>a list of all properties</returns>
		public static IEnumerable<Property> GetAllProps(this IHasProps parent)
		{
			return parent.ChildNodes.OfType<Property>();
		}

		/// <summary>
		/// gets the first prop we need with the id
		/// </summary>
		/// <param name="parent">where to look through</param>
		/// <param name="id">the id we are looking for</param>
		/// <returns>the prop we need</returns>
		public static Property GetAnyProp(this IHasProps parent, string id)
		{
			// First throws InvalidOperationException when no property matches, not the exceptions
			// the other getters raise.
			return parent.GetAllProps().First(x => x.Id == id);
		}

		#endregion Object Props

		#region Init Properties

		/// <summary>
		/// This automatically adds a collection with the id if it doesn't exist and returns it
		/// </summary>
		/// <param name="parent">the parent</param>
		/// <param name="id">the id of the collection</param>
		/// <returns>The collectionprop at the end</returns>
		internal static CollectionProp InitialGetCollectionProp(IHasProps parent, string id)
		{
			CollectionProp coll = parent.GetAllCollectionProps().FirstOrDefault(x => x.Id == id);
			if (coll == null)
			{
				// The cast requires every parent passed in to also be an IProjectOrProjectNode, or
				// an InvalidCastException is thrown. The created child is returned so later
				// lookups find it and do not add a duplicate.
				coll = ((IProjectOrProjectNode)parent).StandardAddChild(new CollectionProp { Id = id }, false);
			}
			return coll;
		}

		/// <summary>
		/// This automatically adds a child with the id if it doesn't exist and returns it
		/// </summary>
		/// <param name="parent">the parent</param>
		/// <param name="id">the id</param>
		/// <returns>the object's value</returns>
		internal static ObjectProp InitialGetObjectProp(IHasProps parent, string id)
		{
			ObjectProp refParent = parent.GetAllObjectProps().FirstOrDefault(x => x.Id == id);
			if (refParent == null)
			{
				// The same cast rule applies here. Looking up before adding keeps to one
				// ObjectProp per id, however often this is called.
				refParent = ((IProjectOrProjectNode)parent).StandardAddChild(new ObjectProp { Id = id }, false);
			}
			return refParent;
		}

		#endregion Init Properties
	}
}
