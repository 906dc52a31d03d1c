/*
 * Checks two things about trait elements. First, a trait keeps its components through a save and
 * reload. Second, it exports as tuning, SimData and a string-table entry, and a Subtraits
 * component's remove loot lists every group's subtrait. Each test builds elements in the fresh
 * project that ContentTest sets up, sets component values, then calls BuildAndExport and reads the
 * resources back through the Tuning, SimData, Strings and Key helpers.
 */
using System;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Traits;
using StandardContent.Traits.General;
using StandardContent.Traits.SpecialCases;
using StandardContent.Traits.Subtraits;
using Xunit;

namespace Constructor.Tests.Content
{
    public class TraitTests : ContentTest
    {
        [Fact]
        public void TraitIsSavedLoadedAndExportedWithTuningSimDataAndName()
        {
            var trait = Create<Trait>("Hat Lover");
            var aging = trait.CreateUserCompo(CompoPlugReg.Get<CannotAge>());
            aging.GetObject("AllowChild").Value = true;
            aging.GetObject("AllowElder").Value = true;
            var moods = trait.CreateUserCompo(CompoPlugReg.Get<BlockedEmotions>()).GetCollection("Values");
            moods.CreateUserCompo(moods.GetAcceptedComponentPlugs().Single()).GetObject("Value").GetObject("Input").Value = "14640 <<< Happy";
            // Saving here writes the values just set, so the Project.Load below reads them from
            // the saved project.
            Project.I.InvokeAutosave();

            // Single requires the reloaded project to hold exactly one root element, the trait.
            var loaded = Project.Load(Project.I.Id).ChildNodes.OfType<RootElement>().Single();
            Assert.Equal("Hat Lover", loaded.GetFirstCompo(CompoPlugReg.Get<TraitInfo>()).GetObject("Name").Value);
            Assert.Equal(true, loaded.GetFirstCompo(CompoPlugReg.Get<CannotAge>()).GetObject("AllowElder").Value);

            var resources = BuildAndExport();
            var tuning = Tuning(resources, loaded);
            Assert.Equal(("Trait", "trait", "traits.traits"), ((string)tuning.Attribute("c"), (string)tuning.Attribute("i"), (string)tuning.Attribute("m")));
            // Setting AllowChild and AllowElder yields one E entry each under disable_aging,
            // expected in the order CHILD, ELDER.
            Assert.Equal(new[] { "CHILD", "ELDER" }, tuning.Elements("V").Single(v => (string)v.Attribute("n") == "disable_aging").Descendants("E").Select(e => e.Value));
            // OnCreate's personality type and age restrictions.
            Assert.Equal(("PERSONALITY", 5), (tuning.Element("E").Value, tuning.Elements("L").Single(l => (string)l.Attribute("n") == "ages").Elements().Count()));
            // Only the number before "<<<" in the mood input is expected in excluded_mood_types.
            Assert.Equal("14640", tuning.Elements("L").Single(l => (string)l.Attribute("n") == "excluded_mood_types").Value);
            // The core buff made by OnCreate is a new buff element, exported beside the trait.
            var buffKey = tuning.Descendants("T").Single(t => (string)t.Attribute("n") == "buff_type").Value;
            // Buff resources are typed by the FNV32 hash of "buff", and the instance printed in
            // decimal must equal the buff_type text.
            Assert.Contains(resources.Keys, k => k.Type == FNVHasher.FNV32("buff", false) && k.Instance.ToString() == buffKey);
            // The 32-bit value at byte 188 of the trait's SimData is taken as the name's string
            // key.
            var nameKey = BitConverter.ToUInt32(SimData(resources, loaded), 188);
            // display_name holds that key as uppercase hex with a 0x prefix; for example, key 255
            // would read "0xFF".
            Assert.Equal($"0x{nameKey:X}", tuning.Elements("T").Single(t => (string)t.Attribute("n") == "display_name").Value);
            Assert.Equal("Hat Lover", Strings(resources)[nameKey]);
        }

        [Fact]
        public void SubtraitsRemoveLootRemovesTheSubtraitsOfEveryGroup()
        {
            var subtraits = Create<Trait>("Moody").CreateUserCompo(CompoPlugReg.Get<Subtraits>());
            var groups = subtraits.GetCollection("Groups");
            foreach (var name in new[] { "Calm", "Wild" })
            {
                // Each pass adds one group holding a single value named Calm or Wild, giving two
                // groups.
                var values = groups.CreateUserCompo(groups.GetAcceptedComponentPlugs().Single()).GetCollection("Values");
                values.CreateUserCompo(values.GetAcceptedComponentPlugs().Single()).GetObject("Name").Value = name;
            }

            var resources = BuildAndExport();
            // RemoveLoot references a separate loot element whose own tuning lists a
            // specific_trait for each removed trait.
            var removed = Tuning(resources, subtraits.GetObject("RemoveLoot").GetReferencedElement()).Descendants("T")
                .Where(t => (string)t.Attribute("n") == "specific_trait").Select(t => t.Value);
            var subtraitKeys = groups.ChildNodes.OfType<Component>()
                .Select(g => Key(g.GetCollection("Values").ChildNodes.OfType<Component>().Single().GetObject("Value").GetReferencedElement()).ToString());
            // Both sides are sorted so that export order does not matter, while duplicates still
            // must match in count.
            Assert.Equal(subtraitKeys.OrderBy(k => k), removed.OrderBy(k => k));
        }
    }
}
