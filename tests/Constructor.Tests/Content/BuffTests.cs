/*
 * Checks that buff-related elements export the expected tuning XML and SimData bytes, and that a
 * project file whose stored type hashes name older type paths still loads. Each test creates
 * elements and components through the ContentTest base and calls BuildAndExport. It then inspects
 * the returned resources: Tuning gives an element's XML, SimData its raw bytes (read here at fixed
 * offsets), and Strings maps a string key back to its text. Named and SetExisting are the shared
 * helpers. Where a build generates child elements, the test builds once, edits those children, and
 * builds again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Actions.Loot.Buffs;
using StandardContent.Buffs;
using StandardContent.Buffs.Actions;
using StandardContent.Buffs.General;
using StandardContent.Buffs.SpecialCases;
using StandardContent.GlobalModifiers;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Buffs;
using StandardContent.TestConditions.Careers;
using StandardContent.Traits;
using StandardContent.Traits.General;
using Xunit;

namespace Constructor.Tests.Content
{
    public class BuffTests : ContentTest
    {
        /// <summary>
        /// Searches all descendants in document order, but not the parent itself, and returns the
        /// first whose "n" attribute equals name. Elements without "n" cast to null and never
        /// match, and First throws when nothing matches, so a missing tunable fails the test at
        /// this call.
        /// </summary>
        private static XElement Named(XElement parent, string name) => parent.Descendants().First(e => (string)e.Attribute("n") == name);

        /// <summary>
        /// Points a reference property at an element that already exists: the reference-type
        /// property is switched to Existing, and the element property gets a serializable reference
        /// to that element.
        /// </summary>
        private static void SetExisting(Component compo, string id, Element element)
        {
            var prop = compo.GetObject(id);
            prop.GetObject(RefPlugConfig.ReferenceTypePropertyId).Value = (uint)RefTypes.Existing;
            prop.GetObject(RefPlugConfig.ElementPropertyId).Value = new SerializableNodeReference(element);
        }

        [Fact]
        public void BuffExportsInfoDurationAndEmotionToTuningAndSimData()
        {
            var buff = Create<Buff>("Happy Hat");
            buff.CreateUserCompo(CompoPlugReg.Get<BuffInfo>()).GetObject("Name").Value = "Happy Hat";
            buff.CreateUserCompo(CompoPlugReg.Get<BuffDuration>()).GetObject("Value").Value = 300;
            buff.CreateUserCompo(CompoPlugReg.Get<BuffEmotion>()).GetObject("Weight").Value = 2;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, buff);
            // The root's c, i and m attributes, compared as one tuple so that a mismatch shows all
            // three.
            Assert.Equal(("Buff", "buff", "buffs.buff"), ((string)tuning.Attribute("c"), (string)tuning.Attribute("i"), (string)tuning.Attribute("m")));
            // The emotion component's weight of 2 appears as mood_weight beside the mood type.
            Assert.Equal(("14640", "2"), (Named(tuning, "mood_type").Value, Named(tuning, "mood_weight").Value));
            // An emotion makes the buff visible: the default "visible" False is taken out.
            Assert.DoesNotContain(tuning.Elements(), e => (string)e.Attribute("n") == "visible");
            Assert.Equal("300", Named(tuning, "max_duration").Value);
            // No category was set, yet the categories list must not be empty.
            Assert.NotEmpty(Named(tuning, "categories").Elements());
            var simData = SimData(resources, buff);
            // The 32-bit value at byte 164 of the SimData is a string key; the string table maps
            // it back to the name given to BuffInfo.
            Assert.Equal("Happy Hat", Strings(resources)[BitConverter.ToUInt32(simData, 164)]);
            // The same mood value and weight as in the tuning, read as a 64-bit value at byte 184
            // and a 32-bit value at byte 192.
            Assert.Equal((14640L, 2), (BitConverter.ToInt64(simData, 184), BitConverter.ToInt32(simData, 192)));
        }

        [Fact]
        public void TestConditionSetIsWrittenIntoTheTuningOfTheBuffThatUsesIt()
        {
            var tests = Create<TestConditionSet>("Hat Tests");
            var buffTest = tests.CreateUserCompo(CompoPlugReg.Get<BuffTest>());
            // A whitelist row whose reference is given as raw input text rather than a chosen
            // element.
            var whitelisted = buffTest.GetCollection("Whitelist").CreateUserCompo(CompoPlugReg.Get<BuffTest.WhitelistValue>());
            whitelisted.GetObject("Value").GetObject(RefPlugConfig.InputPropertyId).Value = "12345";
            // The set's second test is a career test marked Inverted.
            tests.CreateUserCompo(CompoPlugReg.Get<CareerHighestLevelTest>()).GetObject("Inverted").Value = true;
            var buff = Create<Buff>("Near Hat");
            var proximity = buff.CreateUserCompo(CompoPlugReg.Get<ProximityDetectionTests>());
            // The buff's proximity detection holds one set reference, pointed at the set above.
            SetExisting(proximity.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<TestConditionSetReference>()), "Value", tests);

            var buffTuning = Named(Tuning(BuildAndExport(), buff), "proximity_detection_tests");

            Assert.Equal("proximity_tests", (string)buffTuning.Attribute("t"));
            // The set is one alternative: all its tests in one list.
            var set = Assert.Single(Named(buffTuning, "proximity_tests").Elements());
            // The buff test comes first and the career test second, the order in which their
            // components were created.
            Assert.Equal(new[] { "buff", "career_test" }, set.Elements().Select(v => (string)v.Attribute("t")));
            // Named returns the first negate in the set, so this True comes from the inverted
            // career test only if the buff test writes no negate ahead of it.
            Assert.Equal("True", Named(set, "negate").Value);
            var test = Named(set, "buff");
            // The raw input passes through unchanged as the whitelist entry.
            Assert.Equal("12345", Named(test, "whitelist").Value);
            // A test without a participant takes the one the buff gives.
            Assert.Equal("TargetSim", Named(test, "subject").Value);
        }

        [Fact]
        public void TwoWayBuffConflictsGiveEachNamedBuffALootRemovingTheOthers()
        {
            var red = Create<Buff>("Red Hat");
            var blue = Create<Buff>("Blue Hat");
            // Left out of the conflicts, so it checks that only the listed buffs get a loot.
            var other = Create<Buff>("Other Hat");
            var conflicts = Create<GlobalModifiersController>("Global").CreateUserCompo(CompoPlugReg.Get<TwoWayBuffConflicts>());
            // Red and blue each go into the conflict list as an existing reference.
            foreach (var buff in new[] { red, blue })
                SetExisting(conflicts.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<TwoWayBuffConflicts.Value>()), "Value", buff);

            var resources = BuildAndExport();

            // Single requires exactly one loot on addition; its text is the loot's instance key.
            var lootKey = Named(Tuning(resources, red), "_loot_on_addition").Elements().Single().Value;
            // Finds the exported resource whose instance prints as that key and parses its bytes
            // as XML.
            var loot = XElement.Load(new MemoryStream(resources.Single(r => r.Key.Instance.ToString() == lootKey).Value));
            // Red's loot removes exactly one buff, blue, with the key computed by the Buff plug.
            Assert.Equal(((Buff)blue.Plug).GetTuningInstanceKey(blue).ToString(), Named(loot, "buffs_to_remove").Elements().Single().Value);
            Assert.DoesNotContain(Tuning(resources, other).Elements(), e => (string)e.Attribute("n") == "_loot_on_addition");
        }

        [Fact]
        public void ProjectSavedUnderOldNamesLoads()
        {
            // An element path named by a legacy element attribute, beside the old loot namespace.
            new LegacyElementAttribute("StandardContent.Moods.Buff").Execute(typeof(Buff));
            Create<Loot>("Old Loot").CreateUserCompo(CompoPlugReg.Get<AddBuffAction>());
            Create<Buff>("Old Buff");
            Project.I.InvokeAutosave();
            var file = Path.Combine(Project.GetDirectoryName(Project.I.Id, null), "Project.dat");
            var text = Convert.ToHexString(File.ReadAllBytes(file));
            // Hex of an FNV-32 hash of a name, in the machine's byte order, so it can be found in
            // the hex text of the file. The element types are hashed with highBit true and the
            // component type with false.
            string Key(string name, bool highBit) => Convert.ToHexString(BitConverter.GetBytes(FNVHasher.FNV32(name, highBit)));
            // Each current type hash in the saved file is replaced by the hash of an old full
            // name, so the file reads as if saved under those names.
            text = text.Replace(Key(typeof(Loot).FullName, true), Key("StandardContent.Loot.Loot", true))
                .Replace(Key(typeof(AddBuffAction).FullName, false), Key("StandardContent.Loot.Buffs.AddBuffAction", false))
                .Replace(Key(typeof(Buff).FullName, true), Key("StandardContent.Moods.Buff", true));
            File.WriteAllBytes(file, Convert.FromHexString(text));

            // Root elements come back in creation order: the loot first, then the buff.
            var loaded = Project.Load(Project.I.Id).ChildNodes.OfType<RootElement>().ToList();

            Assert.Same(ElementPlugReg.Get<Loot>(), loaded[0].Plug);
            Assert.NotNull(loaded[0].GetFirstCompo(CompoPlugReg.Get<AddBuffAction>()));
            Assert.Same(ElementPlugReg.Get<Buff>(), loaded[1].Plug);
        }

        [Fact]
        public void CoreBuffSocialInteractionLetsTheSimKnowTheTraitFromItsFirstBuild()
        {
            var trait = Create<Trait>("Nosy");
            BuildAndExport();
            // The first build gives the trait one core buff; its owned element is fetched so that
            // a component can be added to it.
            var coreBuff = NewRefType.GetOwnedElement(trait.GetFirstCompo(CompoPlugReg.Get<CoreBuffs>()).GetCollection("Values").ChildNodes.OfType<Component>().Single().GetObject("Value"));
            var socials = coreBuff.CreateUserCompo(CompoPlugReg.Get<BuffSocialInteractions>());
            var row = socials.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<BuffSocialInteractions.Value>());

            var resources = BuildAndExport();
            // The loot reference is filled by the second build.
            var loot = socials.GetObject("LearnAncestorTraitLoot").GetReferencedElement();
            // Some T value in the loot's tuning carries the trait's key.
            Assert.Contains(Tuning(resources, loot).Descendants("T"), t => t.Value == Key(trait).ToString());
            // The row's owned element refers to that loot in its tuning.
            Assert.Contains(Tuning(resources, NewRefType.GetOwnedElement(row.GetObject("Value"))).Descendants("T"), t => t.Value == Key(loot).ToString());
        }
    }
}
