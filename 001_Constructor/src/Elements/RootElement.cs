/*
 * Top-level element with an Id that is written after the base element fields and found by Get.
 */
using System;
using System.IO;
using System.Linq;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.Utilities;

namespace Constructor.Elements
{
    public class RootElement : Element
    {
        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                if (string.Equals(id, value, StringComparison.Ordinal))
                {
                    return;
                }

                id = value;
                OnPropertyChanged("Id");
            }
        }

        public static RootElement Get(ProjectOrProjectNode node, string id)
        {
            // Every child of node must be a RootElement or the cast throws; returns null when no
            // Id matches.
            return node.ChildNodes.Cast<RootElement>().FirstOrDefault(x => x.Id == id);
        }

        protected override void Deserialize(BinaryReader b, ProjectLoadData data)
        {
            // The base fields come first and Id last, matching the order Serialize uses.
            base.Deserialize(b, data);
            Id = b.ReadString();
        }

        protected override void Serialize(BinaryWriter b)
        {
            base.Serialize(b);
            b.Write(Id);
        }

        private string id;
    }
}
