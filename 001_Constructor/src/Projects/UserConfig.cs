using System.Collections.Generic;
using System.IO;
using Constructor.Interfaces;
using Constructor.Utilities;

namespace Constructor.Projects
{
    /// <summary>
    /// The user's settings, kept in a file in the working directory and read on first use.
    /// </summary>
    public class UserConfig : ISerializable
    {
        private const string FileName = "UserConfig.dat";

        private static UserConfig i;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            ["ShowDeleteConfirmation"] = true,
            ["ShowHiddenProps"] = false
        };

        private UserConfig()
        {
        }

        public static UserConfig I
        {
            get
            {
                if (i == null)
                {
                    i = new UserConfig();
                    BinaryHelper.DeserializeFile(i, FileName);
                }

                return i;
            }
        }

        /// <summary>
        /// A key that was never set reads as null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return values.TryGetValue(key, out var value) ? value : null;
            }

            set
            {
                // Setting a value only changes memory; call Save to keep it in the file.
                values[key] = value;
            }
        }

        public void Save()
        {
            BinaryHelper.SerializeFile(this, FileName);
        }

        void ISerializable.Deserialize(BinaryReader b, object parameter)
        {
            // The layout matches Serialize: an entry count, then each key followed by its value in
            // the dynamic encoding.
            var count = b.ReadInt32();

            for (var index = 0; index < count; index++)
            {
                var key = b.ReadString();

                // Keys the file lacks keep their defaults, and keys it holds overwrite them.
                values[key] = b.ReadDynamic();
            }
        }

        void ISerializable.Serialize(BinaryWriter b, object parameter)
        {
            b.Write(values.Count);

            foreach (var pair in values)
            {
                b.Write(pair.Key);
                b.WriteDynamic(pair.Value);
            }
        }
    }
}
