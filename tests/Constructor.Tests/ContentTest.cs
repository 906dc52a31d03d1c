using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Constructor.Elements;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests
{
    /// <summary>
    /// A project in a working directory laid out like the program's folder (its SimData templates
    /// beside it), with the steps the main window's commands take: create an element through its
    /// plug, "Build all", "Export", and a read-back of the package written.
    /// </summary>
    public abstract class ContentTest : WorkingDirectoryTest
    {
        protected ContentTest()
        {
            Directory.CreateDirectory("SimData");
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "SimData")))
                File.Copy(file, Path.Combine("SimData", Path.GetFileName(file)));
            Project.Create(new ProjectHeader { User = "Ann", Name = GetType().Name });
        }

        protected static RootElement Create<T>(string label) where T : ElementPlug
            => RootElementCreator.CreateRootElement(ElementPlugReg.Get<T>(), label);

        /// <summary>
        /// "Build all", then "Export" into Test.package; returns the package's resources.
        /// </summary>
        protected static Dictionary<(uint Type, uint Group, ulong Instance), byte[]> BuildAndExport()
        {
            foreach (var element in Project.I.ChildNodes.OfType<RootElement>())
                element.NeedsRebuild = true;
            BuildManager.StartBuild();
            List<string> errors = null;
            Action<List<string>> collect = e => errors = e;
            ExportManager.Exported += collect;
            ExportManager.Export("Test.package");
            ExportManager.Exported -= collect;
            Assert.Empty(errors);
            return ReadPackage("Test.package");
        }

        /// <summary>
        /// The tuning XML that the package holds for an element.
        /// </summary>
        protected static XElement Tuning(Dictionary<(uint Type, uint Group, ulong Instance), byte[]> resources, Element element)
        {
            var plug = (TuningPlug)element.Plug;
            var key = resources.Keys.Single(k => k.Instance == plug.GetTuningInstanceKey(element) && k.Type != 0x545AC67A);
            return XElement.Load(new MemoryStream(resources[key]));
        }

        /// <summary>
        /// The element's tuning instance key.
        /// </summary>
        protected static ulong Key(Element element) => ((TuningPlug)element.Plug).GetTuningInstanceKey(element);

        /// <summary>
        /// The root's class, instance type and module (c, i, m).
        /// </summary>
        protected static (string, string, string) Header(XElement tuning)
            => ((string)tuning.Attribute("c"), (string)tuning.Attribute("i"), (string)tuning.Attribute("m"));

        /// <summary>
        /// The SimData resource that the package holds for an element.
        /// </summary>
        protected static byte[] SimData(Dictionary<(uint Type, uint Group, ulong Instance), byte[]> resources, Element element)
            => resources.Single(r => r.Key.Type == 0x545AC67A && r.Key.Instance == ((TuningPlug)element.Plug).GetTuningInstanceKey(element)).Value;

        /// <summary>
        /// The project's string table.
        /// </summary>
        protected static Dictionary<uint, string> Strings(Dictionary<(uint Type, uint Group, ulong Instance), byte[]> resources)
            => ReadStringTable(resources[(0x220557DA, 0x80000000, FNVHasher.FNV64(Project.I.Id, false) & 0xFFFFFFFFFFFFFF)]);

        /// <summary>
        /// Reads a DBPF 2.1 package with an index of whole 32-byte entries.
        /// </summary>
        internal static Dictionary<(uint Type, uint Group, ulong Instance), byte[]> ReadPackage(string fileName)
        {
            var reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(fileName)));
            Assert.Equal("DBPF", Encoding.ASCII.GetString(reader.ReadBytes(4)));
            Assert.Equal(new[] { 2, 1 }, new[] { reader.ReadInt32(), reader.ReadInt32() });
            reader.BaseStream.Position = 36;
            var count = reader.ReadInt32();
            reader.BaseStream.Position = 44;
            Assert.Equal(4 + 32 * count, reader.ReadInt32());
            reader.BaseStream.Position = 60;
            Assert.Equal(3, reader.ReadInt32());
            reader.BaseStream.Position = reader.ReadUInt32();
            Assert.Equal(0u, reader.ReadUInt32());
            var resources = new Dictionary<(uint, uint, ulong), byte[]>();
            for (var i = 0; i < count; i++)
            {
                var (type, group, instance) = (reader.ReadUInt32(), reader.ReadUInt32(), ((ulong)reader.ReadUInt32() << 32) | reader.ReadUInt32());
                var (offset, size, memSize) = (reader.ReadUInt32(), reader.ReadUInt32() & 0x7FFFFFFF, reader.ReadUInt32());
                Assert.Equal((size, 0u), (memSize, reader.ReadUInt32() & 0xFFFF));
                var next = reader.BaseStream.Position;
                reader.BaseStream.Position = offset;
                resources.Add((type, group, instance), reader.ReadBytes((int)size));
                reader.BaseStream.Position = next;
            }
            return resources;
        }

        /// <summary>
        /// Reads a version 5 string table.
        /// </summary>
        internal static Dictionary<uint, string> ReadStringTable(byte[] data)
        {
            var reader = new BinaryReader(new MemoryStream(data));
            Assert.Equal("STBL", Encoding.ASCII.GetString(reader.ReadBytes(4)));
            Assert.Equal(5, reader.ReadUInt16());
            reader.ReadByte();
            var count = reader.ReadUInt64();
            reader.ReadBytes(6);
            var strings = new Dictionary<uint, string>();
            for (var i = 0ul; i < count; i++)
            {
                var key = reader.ReadUInt32();
                reader.ReadByte();
                strings.Add(key, Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadUInt16())));
            }
            return strings;
        }
    }
}
