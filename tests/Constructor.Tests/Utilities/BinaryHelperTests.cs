/*
 * Round-trips a small object tree through BinaryHelper's file methods. Sample writes its value
 * with WriteDynamic, then a flag, then its optional child, and reads them back in that same order.
 */
using System.IO;
using Constructor.Interfaces;
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests.Utilities
{
    public class BinaryHelperTests
    {
        private class Sample : ISerializable
        {
            public object Value;
            public Sample Child;

            public void Deserialize(BinaryReader b, object parameter = null)
            {
                Value = b.ReadDynamic();
                // The flag written by Serialize tells whether a nested Sample follows, so reading
                // must keep the same order.
                if (b.ReadBoolean())
                    Child = (Sample)b.ReadObject(parameter);
            }

            public void Serialize(BinaryWriter b, object parameter = null)
            {
                b.WriteDynamic(Value);
                b.Write(Child != null);
                if (Child != null)
                    b.Write(Child, parameter);
            }
        }

        [Fact]
        public void SavesAndLoadsAnObjectTreeThroughAFile()
        {
            // The key table is static, so Sample is registered only if an earlier test in the same
            // process has not already done so.
            if (!BinaryHelper.Keys.ContainsKey(typeof(Sample)))
                BinaryHelper.InitializeKeys(new[] { typeof(Sample) });
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A longer file written first must not leave bytes behind.
            File.WriteAllBytes(path, new byte[4096]);

            BinaryHelper.SerializeFile(new Sample { Value = "root", Child = new Sample { Value = 42 } }, path);
            var loaded = new Sample();
            // Fills the fields of an existing instance rather than returning a new one.
            BinaryHelper.DeserializeFile(loaded, path);

            Assert.Equal("root", loaded.Value);
            Assert.Equal(42, loaded.Child.Value);
            // The child's false flag ends the chain.
            Assert.Null(loaded.Child.Child);
            File.Delete(path);
        }
    }
}
