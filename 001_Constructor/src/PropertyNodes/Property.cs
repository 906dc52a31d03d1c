using System.IO;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.Utilities;

namespace Constructor.PropertyNodes
{
    /// <summary>
    /// A property of a component, created from the plug's schema; the plug is bound again each
    /// time the component is initialized and is not saved.
    /// </summary>
    public abstract class Property : ProjectNode
    {
        private bool isVisible = true;
        private PropPlugBase plug;

        public string Id { get; set; }

        /// <summary>
        /// Set from the plug's visibility check by SetVisibility.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }

            set
            {
                if (isVisible == value)
                {
                    return;
                }

                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public virtual bool IsVisibleToSettings => Plug?.IsHidden != true;

        public PropPlugBase Plug
        {
            get
            {
                return plug;
            }

            set
            {
                if (Equals(plug, value))
                {
                    return;
                }

                plug = value;
                OnPropertyChanged("Plug");
            }
        }

        /// <summary>
        /// Runs the plug's visibility check of every property below the component.
        /// </summary>
        public static void SetVisibility(Component compo)
        {
            SetVisibility((ProjectOrProjectNode)compo);
        }

        /// <summary>
        /// Replaces this property's content with a copy of the source's.
        /// </summary>
        public void CloneFrom(Property source)
        {
            CompoCloner.CloneProp(source, (IHasProps)Parent, Id);
        }

        public Component GetParentCompo() => GetNearestAncestor<Component>();

        public Element GetParentElement() => GetNearestAncestor<Element>();

        public ObjectProp GetParentObjectProp() => GetNearestAncestor<ObjectProp>();

        protected override void Deserialize(BinaryReader b, ProjectLoadData data)
        {
            Id = b.ReadString();
        }

        protected override void Serialize(BinaryWriter b)
        {
            b.Write(Id);
        }

        private static void SetVisibility(ProjectOrProjectNode node)
        {
            foreach (var property in node.ChildNodes.OfType<Property>())
            {
                property.IsVisible = property.Plug?.CheckVisibility?.Invoke(property) ?? true;
                SetVisibility(property);
            }
        }
    }
}
