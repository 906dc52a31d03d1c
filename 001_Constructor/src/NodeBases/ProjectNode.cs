using System;
using System.IO;
using Constructor.Interfaces;
using Constructor.Projects;

namespace Constructor.NodeBases
{
    /// <summary>
    /// A node of the project tree, identified by a key that is unique within the project.
    /// </summary>
    public abstract class ProjectNode : ProjectOrProjectNode, IProjectNode, ISerializable
    {
        private bool isRemoved;

        /// <summary>
        /// Raised for a removed node and for each of its descendants.
        /// </summary>
        public static event Action<ProjectNode> Removed;

        public uint Key { get; set; }

        public ProjectOrProjectNode Parent { get; internal set; }

        /// <summary>
        /// Setting it detaches the node from its parent and flags the project for saving; a
        /// removed node is not attached again.
        /// </summary>
        public bool IsRemoved
        {
            get
            {
                return isRemoved;
            }

            set
            {
                if (isRemoved == value)
                {
                    return;
                }

                isRemoved = value;
                OnPropertyChanged("IsRemoved");

                if (value)
                {
                    Parent?.RemoveChild(this);
                    RaiseRemoved(this);
                    FlagForAutosave();
                }
            }
        }

        public override void FlagForAutosave()
        {
            Parent?.FlagForAutosave();
        }

        /// <summary>
        /// Walks up the parents (starting at the node itself when allowSelf is set) and returns
        /// the first one of type T, the project included; default when there is none.
        /// </summary>
        public T GetNearestAncestor<T>(bool allowSelf = false) where T : IProjectOrProjectNode
        {
            var node = allowSelf ? this : Parent;

            while (node != null)
            {
                if (node is T result)
                {
                    return result;
                }

                node = (node as ProjectNode)?.Parent;
            }

            return default(T);
        }

        protected internal virtual void AfterAdd()
        {
        }

        protected internal virtual void BeforeAdd(ProjectOrProjectNode parent)
        {
        }

        protected virtual void Deserialize(BinaryReader b, ProjectLoadData data)
        {
        }

        protected virtual void Serialize(BinaryWriter b)
        {
        }

        /// <summary>
        /// Layout: the key, the node's own fields, then its children.
        /// </summary>
        void ISerializable.Deserialize(BinaryReader b, object parameter)
        {
            var data = (ProjectLoadData)parameter;

            Key = b.ReadUInt32();
            Deserialize(b, data);
            ReadChildNodes(b, data);
        }

        void ISerializable.Serialize(BinaryWriter b, object parameter)
        {
            b.Write(Key);
            Serialize(b);
            WriteChildNodes(b);
        }

        private static void RaiseRemoved(ProjectNode node)
        {
            Removed?.Invoke(node);

            foreach (var child in node.ChildNodes)
            {
                RaiseRemoved(child);
            }
        }
    }
}
