using Constructor.NodeBases;
using System.Collections.ObjectModel;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Members shared by a project and its nodes: read-only children, adding a child with optional
	/// autosave flagging, and requesting an autosave.
	/// </summary>
	public interface IProjectOrProjectNode
	{
		ReadOnlyObservableCollection<ProjectNode> ChildNodes { get; }

		T StandardAddChild<T>(T node, bool flagForAutosave = true) where T : ProjectNode;
		void FlagForAutosave();
	}
}
