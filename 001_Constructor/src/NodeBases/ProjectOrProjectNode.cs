using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Constructor.Interfaces;
using Constructor.Projects;
using Constructor.Utilities;
using Constructor.ViewModels;

namespace Constructor.NodeBases
{
    /// <summary>
    /// The project or one of its nodes: holds the ordered child nodes and passes the autosave flag
    /// up to the project.
    /// </summary>
    public abstract class ProjectOrProjectNode : ObservableObject, IProjectOrProjectNode
    {
        private readonly ObservableCollection<ProjectNode> childNodes = new ObservableCollection<ProjectNode>();

        protected ProjectOrProjectNode()
        {
            ChildNodes = new ReadOnlyObservableCollection<ProjectNode>(childNodes);
        }

        public ReadOnlyObservableCollection<ProjectNode> ChildNodes { get; }

        /// <summary>
        /// Attaches the node as the last child, giving it a unique key if it has none yet. The
        /// node's add hooks run before and after it joins the list.
        /// </summary>
        public T StandardAddChild<T>(T node, bool flagForAutosave = true) where T : ProjectNode
        {
            node.Parent = this;

            if (node.Key == 0)
            {
                node.Key = NodeKeyManager.GenerateUniqueKey();
            }

            NodeKeyManager.UsedKeys.Add(node.Key);
            node.BeforeAdd(this);
            childNodes.Add(node);
            node.AfterAdd();

            if (flagForAutosave)
            {
                FlagForAutosave();
            }

            return node;
        }

        public virtual void FlagForAutosave()
        {
        }

        internal void RemoveChild(ProjectNode node)
        {
            childNodes.Remove(node);
        }

        /// <summary>
        /// Reads the children written by WriteChildNodes; each child is attached once it has been
        /// read whole, so its add hooks see its loaded children.
        /// </summary>
        protected void ReadChildNodes(BinaryReader b, ProjectLoadData data)
        {
            var children = new List<ProjectNode>();

            b.ReadCollection(children, data);

            foreach (var child in children)
            {
                StandardAddChild(child, false);
            }
        }

        protected void WriteChildNodes(BinaryWriter b)
        {
            b.Write(ChildNodes, null);
        }
    }
}
