/*
 * Checks venue-related elements: a venue type with a zone director it owns, a zone director whose
 * shift schedule creates a situation, and a holiday tradition with a generated goal. Elements that
 * a component creates through a NewRefType property are fetched with NewRefType.GetOwnedElement
 * after the build. Their own tuning is then read from the same package by their key. Tuning values
 * are read with the Value and Child helpers imported statically from SituationTests, alongside the
 * base class's Tuning, SimData, Strings and Header.
 */
using System;
using System.Linq;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.HolidayTraditions;
using StandardContent.HolidayTraditions.General;
using StandardContent.Shared;
using StandardContent.Situations.Base;
using StandardContent.Venues.VenueTypes;
using StandardContent.Venues.VenueTypes.General;
using StandardContent.Venues.ZoneDirectors;
using StandardContent.Venues.ZoneDirectors.SpecialCases;
using StandardContent.Venues.ZoneDirectors.Types;
using Xunit;
using static Constructor.Tests.Content.SituationTests;

namespace Constructor.Tests.Content
{
    public class VenueTests : ContentTest
    {
        [Fact]
        public void VenueTypeExportsItsNewZoneDirectorAndNameIntoTuningAndSimData()
        {
            var venue = Create<VenueType>("Cafe");
            var info = venue.CreateUserCompo(CompoPlugReg.Get<VenueInfo>());
            info.GetObject("Name").Value = "Cat Cafe";
            info.GetObject("Description").Value = "Cats and coffee";
            var director = venue.CreateUserCompo(CompoPlugReg.Get<VenueZoneDirector>()).GetObject("Value");

            var resources = BuildAndExport();

            var tuning = Tuning(resources, venue);
            var simData = SimData(resources, venue);
            var strings = Strings(resources);
            var directorElement = NewRefType.GetOwnedElement(director);
            Assert.Equal(("Venue", "venue", "venues.venue_tuning"), Header(tuning));
            Assert.Equal(Key(directorElement).ToString(), Value(tuning, "zone_director"));
            Assert.Equal(("SchedulingZoneDirector", "zone_director", "venues.scheduling_zone_director"), Header(Tuning(resources, directorElement)));
            Assert.Equal("Cat Cafe", strings[BitConverter.ToUInt32(simData, 0x10C)]);
            // The tuning writes the display name key as "0x" and eight uppercase hex digits, so a
            // key of 43981 must read "0x0000ABCD".
            Assert.Equal(Value(tuning, "display_name"), $"0x{BitConverter.ToUInt32(simData, 0x110):X8}");
            Assert.Equal("Cats and coffee", strings[BitConverter.ToUInt32(simData, 368)]);
            // The icon value is split on ':', and its third part, parsed as hex, must equal the
            // 64-bit value at SimData offset 384.
            Assert.Equal(Convert.ToUInt64(Value(tuning, "venue_icon").Split(':')[2], 16), BitConverter.ToUInt64(simData, 384));
        }

        [Fact]
        public void ZoneDirectorSchedulesANewSingleJobSituation()
        {
            var director = Create<ZoneDirector>("Cafe Staff");
            // The schedule is nested: shift list, then schedule value, then an hour entry, a count
            // entry and a weighted situation, each inside the one before.
            var shift = director.CreateUserCompo(CompoPlugReg.Get<SimpleSchedulingZoneDirector>()).GetCollection("ShiftLists")
                .CreateUserCompo(CompoPlugReg.Get<SimpleSchedulingZoneDirector.ShiftList>());
            var hour = shift.GetCollection().CreateUserCompo(CompoPlugReg.Get<SituationSchedule.Value>())
                .GetCollection().CreateUserCompo(CompoPlugReg.Get<SituationSchedule.Value.SubValue>());
            hour.GetObject("Hour").Value = 10;
            var count = hour.GetCollection().CreateUserCompo(CompoPlugReg.Get<SituationSchedule.Value.SubValue.SubSubValue>());
            // A MaxCount of 2 must export as a 0 to 2 bound pair.
            count.GetObject("MaxCount").Value = 2;
            // The weighted entry's Value owns a new situation element. Its weight is not set, so
            // it exports as "1".
            var situation = count.GetCollection().CreateUserCompo(CompoPlugReg.Get<SituationSchedule.Value.SubValue.SubSubValue.WeightedSituationValue>());
            // Adding this component alone must turn allow_venue_background_situations to "False".
            director.CreateUserCompo(CompoPlugReg.Get<DisableVenueSituations>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, director);
            var situationElement = NewRefType.GetOwnedElement(situation.GetObject("Value"));
            Assert.Equal("curve_based", (string)Child(tuning, "situation_shifts").Element("U").Element("V").Attribute("t"));
            // No days are set, so these are the exported defaults: Monday on and Sunday off.
            Assert.Equal(("True", "False", "10"), (Value(tuning, "1 MONDAY"), Value(tuning, "0 SUNDAY"), Value(tuning, "hour_of_day")));
            Assert.Equal(("0", "2"), (Value(tuning, "lower_bound"), Value(tuning, "upper_bound")));
            Assert.Equal((Key(situationElement).ToString(), "1"), (Value(tuning, "situation"), Value(tuning, "weight")));
            Assert.Equal("False", Value(tuning, "allow_venue_background_situations"));
            var situationTuning = Tuning(resources, situationElement);
            Assert.Equal(("SingleJobSituation", "situation", "situations.complex.single_job_situation"), Header(situationTuning));
            // The generated situation keeps its default role state and a zero duration.
            Assert.Equal(("99710", "0"), (Value(situationTuning, "role_state"), Value(situationTuning, "duration")));
            // IsType requires the plug's exact type, not a subclass.
            Assert.IsType<Situation>(situationElement.Plug);
        }

        [Fact]
        public void HolidayTraditionExportsItsScoredGoalPreferencesAndBuffs()
        {
            var tradition = Create<HolidayTradition>("Gift Giving");
            var info = tradition.GetFirstCompo(CompoPlugReg.Get<HolidayTraditionInfo>());
            // Goal is an owned new element, and its nested Iterations property is set through the
            // info component.
            info.GetObject("Goal").GetObject("Iterations").Value = 3;
            var buffs = tradition.CreateUserCompo(CompoPlugReg.Get<HolidayBuffs>());
            // As with statistics, only the number before "<<<" must reach holiday_buffs.
            InputRefType.SetUserInput(buffs.GetCollection().CreateUserCompo(CompoPlugReg.Get<HolidayBuffs.Value>()).GetObject("Value"), "12345 <<< Festive");
            // Default walkbys must still produce an additional_walkbys element.
            tradition.CreateUserCompo(CompoPlugReg.Get<HolidayWalkbys>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, tradition);
            var goal = NewRefType.GetOwnedElement(info.GetObject("Goal"));
            var goalTuning = Tuning(resources, goal);
            var strings = Strings(resources);
            Assert.Equal(("HolidayTradition", "holiday_tradition", "holidays.holiday_tradition"), Header(tuning));
            Assert.Equal(Key(goal).ToString(), Value(tuning, "situation_goal"));
            // Only the iteration count is set; the score of 40 and the per-iteration score of 30
            // are exported defaults.
            Assert.Equal(("3", "40", "30"), (Value(goalTuning, "_iterations"), Value(goalTuning, "_score"), Child(goalTuning, "score_on_iteration_complete").Value));
            // Single throws unless exactly one instance_display_name exists. Its hex key must
            // resolve to the tradition's label, since no name is set.
            Assert.Equal("Gift Giving", strings[Convert.ToUInt32(goalTuning.Descendants().Single(e => (string)e.Attribute("n") == "instance_display_name").Value, 16)]);
            Assert.Equal(new[] { "DOES_NOT_CARE", "DOES_NOT_CARE" }, Child(tuning, "preference").Elements().Select(p => Value(p, "preference")));
            // Unnamed E elements across the preference list must read TODDLER then BABY, in that
            // order.
            Assert.Equal(new[] { "TODDLER", "BABY" }, Child(tuning, "preference").Descendants("E").Where(e => e.Attribute("n") == null).Select(e => e.Value));
            Assert.Equal("12345", Child(tuning, "holiday_buffs").Value);
            Assert.NotNull(Child(tuning, "additional_walkbys"));
            // The tradition's own SimData stores the same label's string key at offset 228.
            Assert.Equal("Gift Giving", strings[BitConverter.ToUInt32(SimData(resources, tradition), 228)]);
        }
    }
}
