using System.Linq;
using System.IO;
using System.Xaml.Schema;

namespace Constructor.MiscInterfaces
{
    /// <summary>
    /// Interface marking a class that may have its <see cref="Label"/> changed.
    /// </summary>
    public interface IHasSettableLabel
    {
        /// <summary>
        /// Property containing the inheriting class's settable label.
        /// </summary>
        string Label { get; set; }
    }

    /// <summary>
    /// Interface defining an inheriting class is serializable. (This interface is for internal usage.)
    /// </summary>
    public interface ISerializable
    {
        /// <summary>
        /// Method defining the deserialization process for a class.
        /// </summary>
        /// <param name="b">The <see cref="BinaryReader"/> used to organize the <see cref="IOTypes"/> as a binary data to insert values in properties.</param>
        /// <param name="parameter">A parameter object for optional project insertion.</param>
        void Deserialize(BinaryReader b, object parameter = null);

        /// <summary>
        /// Method defining the serialization for saving the class as a string of bytes.
        /// </summary>
        /// <param name="b">The <see cref="BinaryWriter"/> used to organize the <see cref="IOTypes"/> as a binary data to extract values from the properties.</param>
        /// <param name="parameter">An optional parameter object for serialization.</param>
        void Serialize(BinaryWriter b, object parameter = null);
    }
}
