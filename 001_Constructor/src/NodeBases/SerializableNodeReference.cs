/*
 * Stores a project node as the Key values on the path from the top of the tree down to it, so the
 * reference can be saved and resolved later against Project.I. The constructor walks Parent links
 * upward and then reverses the list. GetNode walks ChildNodes downward, matching each key in turn.
 * Node caches a found node and reports a removed node as null.
 */
using Constructor.Attributes;
using Constructor.Interfaces;
using Constructor.Projects;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Constructor.NodeBases
{
	[LegacySerializable("Constructor.NodeBases.ProjectNodeReference")]
	public class SerializableNodeReference : ISerializable
	{
		ProjectNode node;

		/// <summary>
		/// Example: a node with key 7 under a ProjectNode with key 3 gives KeyPath [3, 7]; the walk
		/// stops at the first parent that is not a ProjectNode.
		/// </summary>
		public SerializableNodeReference(ProjectNode node)
		{
			var keys = new List<uint>();

			while (node != null) 
			{
				keys.Add(node.Key);
				node = node.Parent as ProjectNode;
			}

			keys.Reverse();
			KeyPath = keys.ToList();
		}

		/// <summary>
		/// Used by ReadObject, which creates the instance through a non-public constructor before
		/// Deserialize fills KeyPath.
		/// </summary>
		SerializableNodeReference() { }

		public IEnumerable<uint> KeyPath { get; private set; }

		public ProjectNode Node
		{
			get
			{
				// Only a successful lookup is cached, so a failed one is retried on the next read.
				var myNode = node ?? (node = GetNode());
				return (myNode != null && !myNode.IsRemoved) ? myNode : null;
			}
		}

		void ISerializable.Deserialize(BinaryReader b, object parameter)
		{
			var keys = new List<uint>();
			var pathCount = b.ReadInt32();

			for (var i = 0; i < pathCount; i++) keys.Add(b.ReadUInt32());

			KeyPath = keys.ToList();
		}
		void ISerializable.Serialize(BinaryWriter b, object parameter)
		{
			b.Write(KeyPath.Count());

			foreach (var value in KeyPath) b.Write(value);
		}

		ProjectNode GetNode()
		{
			var node = Project.I as ProjectOrProjectNode;

			foreach (var pathPart in KeyPath)
			{
				// Each key selects among the current node's direct children only; one unmatched
				// key ends the search with null.
				node = node.ChildNodes.FirstOrDefault(x => x.Key == pathPart);
				if (node == null) return null;
			}

			return node as ProjectNode;
		}
	}
}
