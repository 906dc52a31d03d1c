/*
 * Image value kept as a display path plus an instance key string, read from and written to binary
 * project files.
 */
using Constructor.Attributes;
using Constructor.Interfaces;
using Constructor.Projects;
using Constructor.Utilities;
using System.IO;

namespace Constructor.PropertyNodes.Plugs
{
    [LegacySerializable("Constructor.PropertyNodes.Plugs.ImagePropertyValue")]
    public class ImagePropValue : ISerializable
    {
        public string DisplayPath { get; set; }
        public string InstanceKeyString { get; set; }

        public void Deserialize(BinaryReader b, object parameter = null)
        {
            // parameter must be a ProjectLoadData; from file version 6 the path is read with
            // ReadDynamic, while older files hold a plain string.
            if (((ProjectLoadData)parameter).FileVersion >= 6)
                DisplayPath = (string)b.ReadDynamic(parameter);
            else
                DisplayPath = b.ReadString();
            InstanceKeyString = b.ReadString();
        }

        public void Serialize(BinaryWriter b, object parameter = null)
        {
            // Always writes the newer dynamic form, in the same field order that Deserialize
            // reads.
            b.WriteDynamic(DisplayPath);
            b.Write(InstanceKeyString);
        }

        public override string ToString()
        {
            return InstanceKeyString;
        }
    }
}
