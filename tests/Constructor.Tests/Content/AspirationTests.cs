/*
 * Tests that build aspiration content (objectives, objective sets, career and assignment sets,
 * tracks, categories and whim sets) from components, export the project once per test with
 * BuildAndExport, and check both the XML tuning and the binary SimData of each element. Value and
 * Nested read tuning fields by their n attribute, and Text follows a string key written in the
 * tuning into the exported string table. AddInput points a reference entry at a raw game id, so a
 * test needs no real target element. Where no reference is set, the tests fetch the element that
 * export generates or holds and compare instance keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Aspirations.Categories;
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Aspirations.ObjectiveSets.General;
using StandardContent.Aspirations.Objectives;
using StandardContent.Aspirations.Objectives.General;
using StandardContent.Aspirations.Objectives.Types;
using StandardContent.Aspirations.Tracks;
using StandardContent.Aspirations.Tracks.General;
using StandardContent.WhimSets;
using Xunit;

namespace Constructor.Tests.Content
{
    public class AspirationTests : ContentTest
    {
        /// <summary>
        /// Looks only at direct children of the tuning root, of any tag. Single fails the test if
        /// the field is missing or written twice.
        /// </summary>
        private static string Value(XElement tuning, string name)
            => tuning.Elements().Single(e => (string)e.Attribute("n") == name).Value;

        /// <summary>
        /// Searches every descendant T element, so it reaches fields inside tuples and lists. E and
        /// V elements are not matched, and exactly one T may carry the name.
        /// </summary>
        private static string Nested(XElement tuning, string name)
            => tuning.Descendants("T").Single(e => (string)e.Attribute("n") == name).Value;

        /// <summary>
        /// The tuning writes string keys as hex text, so the key is parsed in base 16 before the
        /// string-table lookup. For example, "1A" looks up 26.
        /// </summary>
        private static string Text(Dictionary<(uint Type, uint Group, ulong Instance), byte[]> resources, string key)
            => Strings(resources)[Convert.ToUInt32(key, 16)];

        /// <summary>
        /// Adds an entry to the "Values" list of a component, its "Value" reference set to a game id.
        /// </summary>
        private static Component AddInput<TValue>(Component list, string id) where TValue : CompoPlugBase
        {
            // Creates a TValue entry in the component's "Values" collection and takes that entry's
            // "Value" reference.
            var value = list.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<TValue>()).GetObject("Value");
            // The Input reference type makes the export write the raw id from InputPropertyId
            // rather than the key of a project element.
            value.GetObject(RefPlugConfig.ReferenceTypePropertyId).Value = (uint)RefTypes.Input;
            value.GetObject(RefPlugConfig.InputPropertyId).Value = id;
            // Returns the list, not the new entry, so a caller can keep adding entries or reach
            // other properties of the list, as the track test does with FinalScreenSlam.
            return list;
        }

        [Fact]
        public void ObjectiveWritesTextPointsAndTestToTuningAndSimData()
        {
            var objective = Create<Objective>("Walk");
            objective.GetFirstCompo(CompoPlugReg.Get<ObjectiveDisplayText>()).GetObject("Value").Value = "Walk the dog";
            // Satisfaction points are stored as a long; the SimData check below reads them back as
            // a 32-bit int.
            objective.CreateUserCompo(CompoPlugReg.Get<ObjectiveSatisfactionPoints>()).GetObject("Value").Value = 150L;
            objective.CreateUserCompo(CompoPlugReg.Get<ObjectiveTooltip>()).GetObject("Value").Value = "Any dog";
            // The money objective supplies the objective's test, whose context the NET_WORTH
            // assertion checks.
            objective.CreateUserCompo(CompoPlugReg.Get<MoneyObjective>());

            var resources = BuildAndExport();
            var tuning = Tuning(resources, objective);
            var sim = SimData(resources, objective);
            var strings = Strings(resources);

            Assert.Equal(("Objective", "objective", "event_testing.objective_tuning"), Header(tuning));
            Assert.Equal("Walk the dog", Text(resources, Value(tuning, "display_text")));
            Assert.Equal("150", Value(tuning, "satisfaction_points"));
            Assert.Equal("NET_WORTH", tuning.Descendants("E").Single(e => (string)e.Attribute("n") == "context").Value);
            // The SimData offsets expected here are 64 for the display-text key, 68 for the points
            // and 72 for the tooltip key, each 4 bytes wide.
            Assert.Equal("Walk the dog", strings[BitConverter.ToUInt32(sim, 64)]);
            Assert.Equal(150, BitConverter.ToInt32(sim, 68));
            Assert.Equal("Any dog", strings[BitConverter.ToUInt32(sim, 72)]);
        }

        [Fact]
        public void ObjectiveTypesWriteTheirCompletionCountOnTheObjective()
        {
            var crafted = Create<Objective>("Paint");
            crafted.CreateUserCompo(CompoPlugReg.Get<CraftedSkillObjective>()).GetObject("Iterations").Value = 3;
            var friends = Create<Objective>("Befriend");
            friends.CreateUserCompo(CompoPlugReg.Get<RelationshipNewObjective>()).GetObject("NumberOfRelationships").Value = 2;
            var played = Create<Objective>("Play");
            // Checks that an objective accepts this plug before adding it, so a plug the objective
            // refuses fails here and not inside the export.
            Assert.Contains(CompoPlugReg.Get<TotalTimePlayedObjective>(), played.GetAcceptedComponentPlugs());
            played.CreateUserCompo(CompoPlugReg.Get<TotalTimePlayedObjective>());

            var resources = BuildAndExport();

            Assert.Equal("3", Tuning(resources, crafted).XPathSelectElement("V[@n='objective_completion_type'][@t='iterations']/U/T[@n='iterations_required_to_pass']").Value);
            Assert.Equal("2", Tuning(resources, friends).XPathSelectElement("V[@n='objective_completion_type'][@t='unique_targets']/U/T[@n='unique_targets_required_to_pass']").Value);
            // The test sets no threshold, so "30" is the value the plug writes by default.
            Assert.Equal("30", Tuning(resources, played).XPathSelectElement("V[@n='objective_test'][@t='total_time_played']/U/U[@n='threshold']/T[@n='value']").Value);
        }

        [Fact]
        public void ObjectiveSetWritesInfoSubsetAndObjectiveReferences()
        {
            var set = Create<ObjectiveSet>("Walker");
            AddInput<ObjectiveSetObjectives.Value>(set.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetObjectives>()), "1234");
            var info = set.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetInfo>());
            info.GetObject("Name").Value = "Dog Walker";
            info.GetObject("Description").Value = "Walks dogs";
            // NumberRequired is a long, like the other integer values set in these tests.
            set.CreateUserCompo(CompoPlugReg.Get<CompleteSubset>()).GetObject("NumberRequired").Value = 3L;

            var resources = BuildAndExport();
            var tuning = Tuning(resources, set);
            var sim = SimData(resources, set);
            var strings = Strings(resources);

            Assert.Equal(("Aspiration", "aspiration", "aspirations.aspiration_tuning"), Header(tuning));
            Assert.Equal("1234", Value(tuning, "objectives"));
            Assert.Equal("3", Nested(tuning, "number_required"));
            // In this SimData layout, Name lies at offset 100 and Description before it at 96.
            Assert.Equal("Dog Walker", strings[BitConverter.ToUInt32(sim, 100)]);
            Assert.Equal("Walks dogs", strings[BitConverter.ToUInt32(sim, 96)]);
            // The first objective id is written as an 8-byte value at offset 128.
            Assert.Equal(1234ul, BitConverter.ToUInt64(sim, 128));
            // The test sets no reward, yet the reward reference resolves to an element that is
            // exported too. Its instance key, the s attribute, must be what the set writes in its
            // reward field.
            var reward = RefPlug.GetReferencedElement(set.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetReward>()).GetObject("Value"));
            Assert.Equal(Tuning(resources, reward).Attribute("s").Value, Value(tuning, "reward"));
        }

        [Fact]
        public void CareerAndAssignmentSetsWriteTheirObjectivesAt112()
        {
            var career = Create<CareerObjectiveSetElement>("Career Set");
            AddInput<ObjectiveSetObjectives.Value>(career.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetObjectives>()), "11");
            AddInput<ObjectiveSetObjectives.Value>(career.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetObjectives>()), "12");
            // CompleteSubset is added with its default count, which is enough to select the
            // complete_subset variant.
            career.CreateUserCompo(CompoPlugReg.Get<CompleteSubset>());
            var assignment = Create<CareerAssignmentObjectiveSet>("Assignment");
            AddInput<ObjectiveSetObjectives.Value>(assignment.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetObjectives>()), "21");

            var resources = BuildAndExport();
            var careerTuning = Tuning(resources, career);
            var careerSim = SimData(resources, career);
            var assignmentTuning = Tuning(resources, assignment);

            Assert.Equal(("AspirationCareer", "aspiration", "aspirations.aspiration_tuning"), Header(careerTuning));
            Assert.Equal(("AspirationAssignment", "aspiration", "aspirations.aspiration_tuning"), Header(assignmentTuning));
            // The objective list keeps the order in which the entries were added.
            Assert.Equal(new[] { "11", "12" }, careerTuning.Elements("L").Single().Elements("T").Select(e => e.Value));
            Assert.Equal("complete_subset", careerTuning.Elements("V").Single(e => (string)e.Attribute("n") == "objective_completion_type").Attribute("t").Value);
            // Career sets write their objectives from offset 112 onward, 8 bytes apart.
            Assert.Equal((11ul, 12ul), (BitConverter.ToUInt64(careerSim, 112), BitConverter.ToUInt64(careerSim, 120)));
            Assert.Equal("21", Value(assignmentTuning, "objectives"));
            // Assignment sets use the same offset 112 for their first objective.
            Assert.Equal(21ul, BitConverter.ToUInt64(SimData(resources, assignment), 112));
        }

        [Fact]
        public void AspirationTrackListsItsSetsByLevelAndItsReward()
        {
            var track = Create<AspirationTrack>("Dogs");
            track.GetFirstCompo(CompoPlugReg.Get<AspirationInfo>()).GetObject("Name").Value = "Dog Friend";
            // The first level refers to game id 31. The returned list is kept so a second entry
            // and FinalScreenSlam can be reached.
            var sets = AddInput<AspirationObjectiveSets.Value>(track.GetFirstCompo(CompoPlugReg.Get<AspirationObjectiveSets>()), "31");
            var last = sets.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<AspirationObjectiveSets.Value>()).GetObject("Value");
            var reward = track.CreateUserCompo(CompoPlugReg.Get<AspirationReward>()).GetObject("Value");
            reward.GetObject(RefPlugConfig.ReferenceTypePropertyId).Value = (uint)RefTypes.Input;
            reward.GetObject(RefPlugConfig.InputPropertyId).Value = "41";

            var resources = BuildAndExport();
            var tuning = Tuning(resources, track);
            var sim = SimData(resources, track);
            var setTuning = Tuning(resources, NewRefType.GetOwnedElement(last));
            var setKey = ulong.Parse((string)setTuning.Attribute("s"));
            var finalSlam = RefPlug.GetReferencedElement(sets.GetObject("FinalScreenSlam"));

            Assert.Equal(("AspirationTrack", "aspiration_track", "aspirations.aspiration_tuning"), Header(tuning));
            Assert.Equal("Dog Friend", Text(resources, Value(tuning, "display_text")));
            // Each list entry holds a level name and then a set id, so flattening gives LEVEL_1,
            // 31, LEVEL_2 and the generated key.
            Assert.Equal(new[] { "LEVEL_1", "31", "LEVEL_2", setKey.ToString() }, tuning.Elements("L").Single().Elements().SelectMany(u => u.Elements()).Select(e => e.Value));
            Assert.Equal("41", Value(tuning, "reward"));
            // The reward id is written at offset 208 in the track's SimData.
            Assert.Equal(41ul, BitConverter.ToUInt64(sim, 208));
            // The two objective sets follow at offsets 232 and 240.
            Assert.Equal((31ul, setKey), (BitConverter.ToUInt64(sim, 232), BitConverter.ToUInt64(sim, 240)));
            // The last level's generated set shows the final screen slam and waits for the levels before it.
            Assert.Equal(Tuning(resources, finalSlam).Attribute("s").Value, Nested(setTuning, "reference"));
            // The generated last-level set carries do_not_register_events_on_load as True.
            Assert.Equal("True", Value(setTuning, "do_not_register_events_on_load"));
        }

        [Fact]
        public void AspirationCategoryWritesNameAndIcon()
        {
            var category = Create<AspirationCategory>("Pets");
            category.GetFirstCompo(CompoPlugReg.Get<AspirationCategoryInfo>()).GetObject("Name").Value = "Pet Lovers";

            var resources = BuildAndExport();
            var tuning = Tuning(resources, category);
            var sim = SimData(resources, category);

            Assert.Equal(("AspirationCategory", "aspiration_category", "aspirations.aspiration_tuning"), Header(tuning));
            // The test sets no icon, so the default icon key is expected, written as
            // type:group:instance in hex.
            Assert.Equal("2f7d0004:00000000:30f0846c783606f9", Value(tuning, "icon"));
            Assert.Equal("Pet Lovers", Strings(resources)[BitConverter.ToUInt32(sim, 64)]);
            // SimData splits that key into instance at offset 72, type at 80 and group at 84.
            Assert.Equal((0x30f0846c783606f9ul, 0x2f7d0004u, 0u), (BitConverter.ToUInt64(sim, 72), BitConverter.ToUInt32(sim, 80), BitConverter.ToUInt32(sim, 84)));
        }

        [Fact]
        public void WhimSetsWriteWhimsReasonPrioritiesAndCooldown()
        {
            var whims = Create<WhimSet>("Dog Whims");
            // Unlike on objective sets, the whims component is created here before its entry is
            // added.
            AddInput<WhimSetWhims.Value>(whims.CreateUserCompo(CompoPlugReg.Get<WhimSetWhims>()), "51");
            whims.CreateUserCompo(CompoPlugReg.Get<WhimReason>()).GetObject("Value").Value = "(From Dogs)";
            whims.CreateUserCompo(CompoPlugReg.Get<ChainedPriority>()).GetObject("Value").Value = 5L;
            var objectiveless = Create<WhimSetObjectiveless>("Idle Whims");
            objectiveless.CreateUserCompo(CompoPlugReg.Get<WhimSetCooldown>()).GetObject("Value").Value = 30L;
            objectiveless.CreateUserCompo(CompoPlugReg.Get<WhimSetGeneralPriority>()).GetObject("Value").Value = 4L;

            var resources = BuildAndExport();
            var tuning = Tuning(resources, whims);
            var idle = Tuning(resources, objectiveless);

            Assert.Equal(("AspirationWhimSet", "aspiration", "whims.whim_set"), Header(tuning));
            Assert.Equal(("ObjectivelessWhimSet", "aspiration", "whims.whim_set"), Header(idle));
            Assert.Equal("51", Nested(tuning, "goal"));
            // The whim reason is written as a string key, so it is followed into the string table.
            Assert.Equal("(From Dogs)", Text(resources, Value(tuning, "whim_reason")));
            Assert.Equal("5", Value(tuning, "chained_priority"));
            // Cooldown and priority on the objectiveless set are written as plain numbers.
            Assert.Equal(("30", "4"), (Value(idle, "cooldown_timer"), Value(idle, "priority")));
        }

        [Fact]
        public void AspirationWhimsGenerateAnObjectivelessWhimSetThatTheTrackNames()
        {
            var track = Create<AspirationTrack>("Cats");
            // Adding whims to a track makes the export generate an objectiveless whim set that is
            // owned by the whims component.
            var whims = AddInput<WhimSetWhims.Value>(track.CreateUserCompo(CompoPlugReg.Get<AspirationWhims>()), "61");

            var resources = BuildAndExport();
            var whimSet = NewRefType.GetOwnedElement(whims.GetObject("WhimSet"));
            var tuning = Tuning(resources, whimSet);

            Assert.Equal("ObjectivelessWhimSet", (string)tuning.Attribute("c"));
            // The track's enabled field must hold the generated whim set's instance key.
            Assert.Equal(tuning.Attribute("s").Value, Nested(Tuning(resources, track), "enabled"));
            Assert.Equal("61", Nested(tuning, "goal"));
            // The generated set gets "(From Modded Content)" as its reason and a cooldown of 0,
            // since the test sets neither.
            Assert.Equal("(From Modded Content)", Text(resources, Value(tuning, "whim_reason")));
            Assert.Equal("0", Value(tuning, "cooldown_timer"));
        }

        [Fact]
        public void ObjectiveSetExportsTheObjectiveItGeneratesAndNamesItsInstance()
        {
            var set = Create<ObjectiveSet>("Runner");
            // The entry gets no reference type, so its display text and points define an objective
            // that the export generates.
            var value = set.GetFirstCompo(CompoPlugReg.Get<ObjectiveSetObjectives>()).GetCollection("Values")
                .CreateUserCompo(CompoPlugReg.Get<ObjectiveSetObjectives.Value>()).GetObject("Value");
            value.GetObject("DisplayText").Value = "Run a mile";
            value.GetObject("AspirationPoints").Value = 100L;

            var resources = BuildAndExport();
            var objective = NewRefType.GetOwnedElement(value);
            var tuning = Tuning(resources, objective);
            var key = (string)tuning.Attribute("s");

            Assert.Equal("Objective", (string)tuning.Attribute("c"));
            Assert.Equal("100", Value(tuning, "satisfaction_points"));
            Assert.Equal("Run a mile", Text(resources, Value(tuning, "display_text")));
            // The generated objective's key must appear in both the set's tuning and its SimData
            // at offset 128.
            Assert.Equal(key, Value(Tuning(resources, set), "objectives"));
            Assert.Equal(key, BitConverter.ToUInt64(SimData(resources, set), 128).ToString());
        }
    }
}
