using Constructor.NodeBases;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Project tree node with a key, a removed flag, and lookup of the nearest ancestor by type.
	/// </summary>
	public interface IProjectNode : IProjectOrProjectNode
	{
		bool IsRemoved { get; set; }
		uint Key { get; set; }

		T GetNearestAncestor<T>(bool allowSelf = false) where T : IProjectOrProjectNode;
	}
}
