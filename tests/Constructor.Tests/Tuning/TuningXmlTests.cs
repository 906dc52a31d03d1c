/*
 * Checks the XML that tuning objects write through XmlSaver. Setting a name again replaces that
 * tunable in place, and null values are left out unless forced. Variants are written as a V
 * element holding a U named after the chosen type, and list items carry no name. The custom tuning
 * component merges its XML into tunables that are already set instead of adding copies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Constructor.Components;
using Constructor.Components.SpecialComponents.CustomTuning;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests.Tuning
{
    public class TuningXmlTests : WorkingDirectoryTest
    {
        public class NotePlug : ElementPlug
        {
            public override string GroupLabel => "Notes";
            public override HelpInfo HelpInfo => HelpInfo.Empty;
            public override string Label => "Note";
            public override List<string> PresetDirs => new List<string>();
            public override void OnCreate(Element element, bool isGenerated) { }
        }

        /// <summary>
        /// Writes the tuning as TuningPlug.PrepareForExport does and gives the root's children.
        /// </summary>
        private static string Save(TuningHeader tuning, out XElement root)
        {
            var stream = new MemoryStream();
            XmlSaver.SaveStream(tuning, stream);
            // Rewound so that loading starts at the first written byte.
            stream.Position = 0;
            root = XElement.Load(stream);
            // Only the root's children are compared, without formatting; the root's attributes are
            // checked separately.
            return string.Concat(root.Elements().Select(e => e.ToString(SaveOptions.DisableFormatting)));
        }

        [Fact]
        public void SetReplacesInPlaceAndNullWritesNothingUnlessOverridden()
        {
            var tuning = new TuningHeader { Class = "Trait", InstanceType = "trait", Module = "traits.traits", Name = "Ann_Hat", InstanceKey = 42 };
            tuning.Set("display_name", "0x1");
            tuning.Set<TunableEnum>("trait_type", "PERSONALITY");
            // This replaces the 0x1 value, and display_name stays first in the output.
            tuning.Set("display_name", "0x2");
            // Nothing from this chain is written, since its first tunable's value is null.
            tuning.Set("icon", (string)null).Set("lost", "1");
            tuning.SetVariant("reason", "enabled", null);
            // The third argument forces an empty element for the null value.
            tuning.Set("target_name", null, true);

            Assert.Equal("<T n=\"display_name\">0x2</T><E n=\"trait_type\">PERSONALITY</E><T n=\"target_name\" />", Save(tuning, out var root));
            // The attributes c, i, m, n and s hold Class, InstanceType, Module, Name and
            // InstanceKey.
            Assert.Equal("Trait trait traits.traits Ann_Hat 42", string.Join(" ", new[] { "c", "i", "m", "n", "s" }.Select(a => (string)root.Attribute(a))));
        }

        [Fact]
        public void VariantsAndUnnamedListItemsTakeTheGameShapes()
        {
            var tuning = new TuningHeader();
            tuning.SetVariant<TunableTuple>("disable_aging", "enabled").Get<TunableList>("ages").AddRange<TunableEnum>(new[] { "TEEN", "ADULT" });
            // The same name and type return the tuple made above, so x lands beside ages inside
            // one U.
            tuning.SetVariant<TunableTuple>("disable_aging", "enabled").Set("x", "1");
            tuning.Set<TunableVariant>("switch", "a").Set("a", "2");
            // Choosing type b drops what was set under a, which leaves an empty V.
            tuning.Set<TunableVariant>("switch", "b");
            var tests = tuning.Get<TunableList>("tests");
            tests.AddVariant<TunableTuple>("sim_info").Set("who", "Actor");
            // A null list item still writes an empty, unnamed E.
            tests.Add<TunableEnum>(null);

            Assert.Equal("<V n=\"disable_aging\" t=\"enabled\"><U n=\"enabled\"><L n=\"ages\"><E>TEEN</E><E>ADULT</E></L><T n=\"x\">1</T></U></V>"
                + "<V n=\"switch\" t=\"b\" /><L n=\"tests\"><V t=\"sim_info\"><U n=\"sim_info\"><T n=\"who\">Actor</T></U></V><E /></L>",
                Save(tuning, out _));
        }

        [Fact]
        public void CustomTuningChangesExistingTunablesInsteadOfAddingCopies()
        {
            Project.Create(new ProjectHeader { User = "Ann", Name = "Custom" });
            var note = RootElementCreator.CreateRootElement(ElementPlugReg.Get<NotePlug>(), "Note");
            var compo = note.CreateUserCompo(CompoPlugReg.Get<CustomTuningComponentPlug>());
            compo.GetObject("Content").Value = "<T n=\"display_name\">0x2</T><L n=\"ages\"><E>CHILD</E></L>"
                + "<V n=\"aging\" t=\"enabled\"><U n=\"enabled\"><T n=\"rate\">3</T></U></V><L n=\"loot\"><U><T n=\"a\">1</T></U></L>";
            var tuning = new TuningHeader();
            tuning.Set("display_name", "0x1");
            tuning.Get<TunableList>("ages").Add<TunableEnum>("TEEN");
            tuning.Set("after", "4");

            ((IExportableTuningCompo)compo.Plug).OnExport(new ExportScriptParams { Compo = compo, Tun = tuning }, null);

            // display_name keeps its place with the new text, and CHILD is appended to the
            // existing ages list. aging and loot, which were not set before, come after the
            // tunable that was set last.
            Assert.Equal("<T n=\"display_name\">0x2</T><L n=\"ages\"><E>TEEN</E><E>CHILD</E></L><T n=\"after\">4</T>"
                + "<V n=\"aging\" t=\"enabled\"><U n=\"enabled\"><T n=\"rate\">3</T></U></V><L n=\"loot\"><U><T n=\"a\">1</T></U></L>",
                Save(tuning, out _));
        }
    }
}
