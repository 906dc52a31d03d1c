using System.IO;
using System.Linq;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.Utilities;

namespace Constructor.MiscNodes
{
    /// <summary>
    /// A saved value under an id, kept as a child of the node it belongs to (for example the
    /// reference to a component that node generated).
    /// </summary>
    public class Flag : ProjectNode
    {
        private object value;

        public string Id { get; set; }

        public object Value
        {
            get
            {
                return value;
            }

            set
            {
                if (Equals(this.value, value))
                {
                    return;
                }

                this.value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Returns the owner's flag with the id, adding an empty one if there is none.
        /// </summary>
        public static Flag Get(IProjectOrProjectNode owner, string id)
        {
            return owner.ChildNodes.OfType<Flag>().FirstOrDefault(x => x.Id == id)
                ?? owner.StandardAddChild(new Flag { Id = id }, false);
        }

        protected override void Deserialize(BinaryReader b, ProjectLoadData data)
        {
            Id = b.ReadString();
            Value = b.ReadDynamic(data);
        }

        protected override void Serialize(BinaryWriter b)
        {
            b.Write(Id);
            b.WriteDynamic(Value);
        }
    }
}
