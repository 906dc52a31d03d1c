/*
 * Runs whole builds and exports with the plugs in TestPlugs. A build runs each component's build
 * script in priority order and clears NeedsRebuild, and a later build removes whatever an earlier
 * build generated that is no longer asked for. An export writes the element and each of its
 * generated clones as tuning plus SimData into one package, together with the string table and
 * custom images, and writes the Python script to a file named after the project id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests.Scripts
{
    public class BuildAndExportTests : WorkingDirectoryTest
    {
        /// <summary>
        /// Each test starts its own project, which is current while the element is created.
        /// NeedsRebuild is set so that the first StartBuild includes the element.
        /// </summary>
        private static RootElement CreateElement(string projectName)
        {
            Project.Create(new ProjectHeader { User = "Ann", Name = projectName });
            var element = RootElementCreator.CreateRootElement(ElementPlugReg.Get<TestElementPlug>(), "Hat");
            element.NeedsRebuild = true;
            return element;
        }

        [Fact]
        public void BuildRunsComponentsByPriorityAndRemovesGeneratedContentNoScriptUsed()
        {
            var element = CreateElement("Build");
            var low = element.CreateUserCompo(CompoPlugReg.Get<LowPlug>());
            element.CreateUserCompo(CompoPlugReg.Get<HighPlug>());
            LowPlug.Log.Clear();
            HighPlug.Generate = true;

            BuildManager.StartBuild();

            // High (5) first; the component it generates (10) comes before Low (0).
            Assert.Equal(new[] { "High", "Generated", "Low" }, LowPlug.Log);
            // The generated component is looked up by its plug; no user created it.
            var generated = element.GetFirstCompo(CompoPlugReg.Get<GeneratedPlug>());
            Assert.True(generated.IsGenerated);
            Assert.Equal("Generated name", low.GetObject("Name").Value);
            // The build clears the flag, so the next StartBuild, with nothing changed, runs no
            // script and the log keeps its three entries.
            Assert.False(element.NeedsRebuild);
            Assert.Null(BuildManager.Active);

            HighPlug.Generate = false;
            BuildManager.StartBuild();
            Assert.Equal(3, LowPlug.Log.Count);
            element.NeedsRebuild = true;
            // With Generate off, this rebuild no longer asks for the generated component, so that
            // component is removed. Low's generated Name goes with it and leaves null, since no
            // user value was ever set.
            BuildManager.StartBuild();

            Assert.True(generated.IsRemoved);
            Assert.Null(low.GetObject("Name").Value);

            // A user's change below the element marks it for the build that Export runs.
            low.GetObject("Name").Value = "Blue Hat";
            Assert.True(element.NeedsRebuild);
        }

        [Fact]
        public void ExportWritesTuningSimDataAndStringsOfEveryElementIntoOnePackage()
        {
            Directory.CreateDirectory("SimData");
            // The export plug opens its SimData template from this relative path, so the file
            // shipped beside the test binaries is copied into the working directory.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "SimData/Buff.data"), "SimData/Buff.data");
            var element = CreateElement("Export");
            element.CreateUserCompo(CompoPlugReg.Get<LowPlug>()).GetObject("Name").Value = "Red Hat";
            var snippet = element.CreateUserCompo(CompoPlugReg.Get<IsSnippetComponentPlug>()).GetObject("Number");
            // A snippet Number of 2 yields two generated clones besides the element itself.
            snippet.Value = 2;
            BuildManager.StartBuild();
            // An imported custom image goes into the package under the key its file name holds.
            File.WriteAllBytes(Path.Combine(Project.GetDirectoryName(Project.I.Id, "CustomImages"), "Feather 00000000000000ab.png"), new byte[] { 0x89, 0x50 });

            ExportManager.Export("Hat.package");

            var resources = ContentTest.ReadPackage("Hat.package");
            // The resource read as the string table is keyed by the project id's FNV-64 without
            // the high bit, masked to its low 56 bits.
            var strings = ContentTest.ReadStringTable(resources[(0x220557DA, 0x80000000, FNVHasher.FNV64("Ann_Export", false) & 0xFFFFFFFFFFFFFF)]);
            var clones = element.ChildNodes.OfType<GeneratedElement>().ToList();
            Assert.Equal(2, clones.Count);
            // Eight resources: a tuning and a SimData for the element and for each of its two
            // clones (six), plus the string table and the image.
            Assert.Equal(8, resources.Count);
            Assert.Equal(new byte[] { 0x89, 0x50 }, resources[(0x2F7D0004, 0, 0xAB)]);
            // The element's instance hashes the project id and its own id, and each clone adds a
            // slash and its node key.
            foreach (var instance in clones.Select(x => FNVHasher.FNV64($"Ann_Export_Hat/{x.Key}")).Prepend(FNVHasher.FNV64("Ann_Export_Hat")))
            {
                var tuning = XElement.Load(new MemoryStream(resources[(0x6017E896, 0, instance)]));
                // The SimData group is FNV24 of the instance type "buff", and offset 164 holds the
                // string key that LowPlug writes there.
                var key = BitConverter.ToUInt32(resources[(0x545AC67A, FNVHasher.FNV24("buff"), instance)], 164);
                Assert.Equal(instance.ToString(), (string)tuning.Attribute("s"));
                // The tuning's buff_name holds, in hex, the same key that the string table maps to
                // the Name text.
                Assert.Equal($"0x{key:X}", tuning.Element("T").Value);
                Assert.Equal("Red Hat", strings[key]);
            }
            var script = File.ReadAllText("Ann_Export.py");
            Assert.Contains("from hats import Hat", script);
            Assert.Contains("def inject_to(", script);
            Assert.Contains("def hat_wear(", script);

            // One clone fewer: the clone no build made is removed and no longer exported.
            snippet.Value = 1;
            element.NeedsRebuild = true;
            BuildManager.StartBuild();
            ExportManager.Export("Hat.package");
            Assert.True(clones[1].IsRemoved);
            // Six resources: tuning and SimData for the element and the one clone left, plus the
            // string table and the image.
            Assert.Equal(6, ContentTest.ReadPackage("Hat.package").Count);
        }
    }
}
