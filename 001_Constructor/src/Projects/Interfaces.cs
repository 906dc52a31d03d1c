using Constructor.Components;
using Constructor.NodeBases;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Constructor.Projects
{
    /// <summary>
    /// Interface defining properties and actions for a <see cref="ProjectNode"/>.
    /// </summary>
    public interface IProjectNode : IProjectOrProjectNode
    {
        /// <summary>
        /// Determines wheter the node is removed from the project and marked for disposal.
        /// </summary>
        bool IsRemoved { get; set; }
        /// <summary>
        /// Storing the 32-Bit-key unique for an element of it's type per <see cref="ModProject"/>.
        /// </summary>
        uint Key { get; set; }

        /// <summary>
        /// Returns the nearest ancestor of a specific type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="allowSelf">Determines whether the <see cref="ProjectNode"/> containing the method is returned if it is of the queried type.</param>
        /// <returns></returns>
        T GetNearestAncestor<T>(bool allowSelf = false) where T : ProjectOrProjectNode;
    }

    /// <summary>
    /// Interface defining project nodes actions for both <see cref="ModProject"/> and <see cref="ProjectNode"/>.
    /// </summary>
    public interface IProjectOrProjectNode
    {
        /// <summary>
        /// Observable collection containing all child nodes.
        /// </summary>
        ReadOnlyObservableCollection<ProjectNode> ChildNodes { get; }

        /// <summary>
        /// Adds a node as a child of this node.
        /// </summary>
        /// <typeparam name="T">Node type.</typeparam>
        /// <param name="node">The node to be added.</param>
        /// <param name="flagAutosave">Determines whether the node should be saved automatically without user consent.</param>
        /// <returns></returns>
        T StandardAddChild<T>(T node, bool flagAutosave) where T : ProjectNode;

        /// <summary>
        /// Flags the node for autoave. (This method is for internal usage)
        /// </summary>
        void FlagForAutosave();
    }
}
