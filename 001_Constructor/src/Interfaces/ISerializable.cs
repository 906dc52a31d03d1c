/*
 * Declares binary read and write of an object, each with an optional extra parameter.
 */
using System.IO;

namespace Constructor.Interfaces {

    public interface ISerializable {

        void Deserialize(BinaryReader b, object parameter = null);
        void Serialize(BinaryWriter b, object parameter = null);
    }
}
