/*
 * Checks career content: careers with the tracks, levels, events, interactions and phone
 * interaction that a build generates for them, and an odd-job gig with its picker drama node. Many
 * tests build once so that generated child elements exist, edit those children, then build again
 * and inspect the second export. Tuning is queried with XPath over the exported XML, and SimData
 * is read at fixed byte offsets. Element keys appear in tuning as decimal text, while string
 * tunables hold hexadecimal keys that Strings maps back to the text set on a component.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.Careers.Base.General;
using StandardContent.Careers.Events;
using StandardContent.Careers.Events.General;
using StandardContent.Careers.Gigs;
using StandardContent.Careers.Gigs.DramaNode;
using StandardContent.Careers.Gigs.GigTypes;
using StandardContent.Careers.Gigs.PayTypes;
using StandardContent.Careers.Interactions;
using StandardContent.Careers.Levels;
using StandardContent.Careers.Levels.General;
using StandardContent.Careers.Levels.PayTypes;
using StandardContent.Careers.Tracks;
using StandardContent.Careers.Tracks.General;
using StandardContent.Interactions.Super.Outcomes;
using Xunit;

namespace Constructor.Tests.Content
{
    public class CareerTests : ContentTest
    {
        [Fact]
        public void CareerExportsItsTrackAndLevelsAndTheTrackSimDataIsBuilt()
        {
            var career = Create<Career>("Doctor");
            BuildAndExport();
            // The first build generated exactly one track as a child of the career.
            var track = career.ChildNodes.OfType<Element>().Single(x => x.Plug is CareerTrack);
            var levels = track.GetFirstCompo(CompoPlugReg.Get<CareerTrackLevels>()).GetCollection("Values");
            // Three level rows; the second build generates one level element for each.
            for (var i = 0; i < 3; i++)
                levels.CreateUserCompo(CompoPlugReg.Get<CareerTrackLevels.Value>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, career);
            Assert.Equal(("Career", "career", "careers.career_tuning"), Header(tuning));
            // start_track names the generated track by its key.
            Assert.Equal(Key(track).ToString(), tuning.XPathSelectElement("T[@n='start_track']").Value);
            // The career's SimData holds the same track key as a 64-bit value at byte 80.
            Assert.Equal(Key(track), BitConverter.ToUInt64(SimData(resources, career), 80));
            // Level elements in child order, which is the order the test expects in career_levels.
            var levelElements = track.ChildNodes.OfType<Element>().Where(x => x.Plug is CareerLevel).ToList();
            Assert.Equal(levelElements.Select(x => Key(x).ToString()), Tuning(resources, track).XPathSelectElements("L[@n='career_levels']/T").Select(x => x.Value));
            Assert.All(levelElements, x => Assert.Equal(("CareerLevel", "career_level", "careers.career_tuning"), Header(Tuning(resources, x))));

            // The track's SimData: the level vector at 104 points 64 bytes on, to the three references.
            var data = SimData(resources, track);
            // The SimData starts with the four ASCII bytes DATA.
            Assert.Equal("DATA", Encoding.ASCII.GetString(data, 0, 4));
            // At byte 104 sits the vector's relative offset, 64, and at byte 108 its count, 3; 104
            // + 64 = 168 is where the references begin.
            Assert.Equal((64, 3), (BitConverter.ToInt32(data, 104), BitConverter.ToInt32(data, 108)));
            // Each reference is 8 bytes wide, so the three sit at 168, 176 and 184, in level
            // order.
            Assert.Equal(levelElements.Select(Key), new[] { 168, 176, 184 }.Select(x => BitConverter.ToUInt64(data, x)));
            // The name key at byte 112 of the track's SimData resolves to the career's name.
            Assert.Equal("Doctor", Strings(resources)[BitConverter.ToUInt32(data, 112)]);
        }

        [Fact]
        public void CareerTypeSetsTheCategoryAndMessageOverridesReplaceTheDefaultTexts()
        {
            var career = Create<Career>("Barista");
            // Switches the career type to PartTime; below, only the go-to-work message is
            // overridden.
            career.GetFirstCompo(CompoPlugReg.Get<CareerType>()).GetObject("Type").Value = (uint)CareerType.CareerTypes.PartTime;
            career.CreateUserCompo(CompoPlugReg.Get<CareerMessages>()).GetObject("GoToWorkMessageOverride").Value = "Off to the cafe";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, career);
            // Part-time is written as the TeenPartTime category.
            Assert.Equal("TeenPartTime", tuning.XPathSelectElement("E[@n='career_category']").Value);
            // In the SimData, the part-time type is stored as 3 at byte 64.
            Assert.Equal(3, BitConverter.ToInt32(SimData(resources, career), 64));
            var alarm = tuning.XPathSelectElement("U[@n='career_messages']/V[@n='career_early_warning_alarm']/U[@n='enabled']");
            // The override is exported as a hexadecimal string key; Convert.ToUInt32 with base 16
            // parses it so that Strings can return the override text.
            Assert.Equal("Off to the cafe", Strings(resources)[Convert.ToUInt32(alarm.XPathSelectElement("T[@n='go_to_work_text']").Value, 16)]);
            // With no override given, take_pto_text keeps this fixed key.
            Assert.Equal("0x17539AB0", alarm.XPathSelectElement("T[@n='take_pto_text']").Value);
        }

        [Fact]
        public void CareerLevelWritesPayScheduleAndTitleToTuningAndSimData()
        {
            var level = Create<CareerLevel>("Intern");
            level.CreateUserCompo(CompoPlugReg.Get<CareerLevelInfo>()).GetObject("Title").Value = "Intern";
            var time = level.CreateUserCompo(CompoPlugReg.Get<CareerDayAndTime>());
            // Hour 1 and Saturday are the only schedule settings.
            time.GetObject("Hour").Value = 1;
            time.GetObject("Saturday").Value = true;
            level.CreateUserCompo(CompoPlugReg.Get<CareerSimoleonsPerHour>()).GetObject("Value").Value = 20;
            level.CreateUserCompo(CompoPlugReg.Get<CareerEmotionModifiers>()).GetObject("IdealEmotion").Value = (uint)CareerEmotionModifiers.Emotions.Embarrassed;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, level);
            Assert.Equal(("CareerLevel", "career_level", "careers.career_tuning"), Header(tuning));
            Assert.Equal("20", tuning.XPathSelectElement("V[@n='pay_type'][@t='simoleons_per_hour']/T").Value);
            // Work starting at hour 1 gives a wake-up hour of 23, on the evening before.
            Assert.Equal("23", tuning.XPathSelectElement("U[@n='wakeup_time']/T[@n='hour']").Value);
            // Saturday is written as the "6 SATURDAY" day flag.
            Assert.Equal("True", tuning.XPathSelectElement("U[@n='work_schedule']/L/U/U[@n='days_available']/T[@n='6 SATURDAY']").Value);
            // The ideal emotion's strongest buffs leave the penalty tiers for its "very" bonus tier (2 × (4 + 4)).
            var tiers = tuning.XPathSelectElements("U[@n='performance_metrics']/L[@n='tested_metrics']/U").ToLookup(t => t.Element("T").Value, t => t.Descendants("L").Last().Elements().Select(e => e.Value));
            // The tier keyed 16 holds exactly these two entries.
            Assert.Equal(new[] { "12842", "12848" }, tiers["16"].Single());
            // 12848 does not appear in the tier keyed -12.
            Assert.DoesNotContain("12848", tiers["-12"].Single());
            var data = SimData(resources, level);
            // The title's string key sits at byte 300.
            Assert.Equal("Intern", Strings(resources)[BitConverter.ToUInt32(data, 300)]);
            // Byte 368 holds the hour, byte 340 a float of 8, and byte 384 the pay per hour.
            Assert.Equal((1, 8f, 20), (BitConverter.ToInt32(data, 368), BitConverter.ToSingle(data, 340), BitConverter.ToInt32(data, 384)));
            // Seven day bytes starting at 352: 0 first, then 1 for each of the other six.
            Assert.Equal(new byte[] { 0, 1, 1, 1, 1, 1, 1 }, data.Skip(352).Take(7));
        }

        [Fact]
        public void CareerEventOfACareerIsLimitedToItsLevelsAndPointsAtTheSituationAndLootItGenerates()
        {
            var career = Create<Career>("Surgeon");
            // Careers accept CareerEvents among their component plugs.
            Assert.Contains(CompoPlugReg.Get<CareerEvents>(), career.GetAcceptedComponentPlugs());
            career.CreateUserCompo(CompoPlugReg.Get<CareerEvents>()).GetCollection("Values")
                .CreateUserCompo(CompoPlugReg.Get<CareerEvents.Value>()).GetObject("Value").GetObject("MinCareerLevel").Value = 3;
            // This build generates the CareerEvent element from the row.
            BuildAndExport();
            var careerEvent = career.ChildNodes.OfType<Element>().Single(x => x.Plug is CareerEvent);
            // Added to the generated event, so the second build also generates a loot for it.
            careerEvent.CreateUserCompo(CompoPlugReg.Get<CareerEventLootOnStart>());

            var resources = BuildAndExport();

            var careerTuning = Tuning(resources, career);
            // The career is marked active and lists the generated event by key.
            Assert.Equal(("True", Key(careerEvent).ToString()), (careerTuning.XPathSelectElement("T[@n='is_active']").Value, careerTuning.XPathSelectElement("L[@n='career_events']/T").Value));
            var tuning = Tuning(resources, careerEvent);
            Assert.Equal(("CareerEvent", "career_event", "careers.career_event"), Header(tuning));
            // The career test inside the event's tests, whose user-level range carries the
            // minimum.
            var level = tuning.XPathSelectElement("L[@n='tests']/L/V[@t='career_test']/U/V/U");
            // MinCareerLevel 3 becomes the lower bound, tied to this career's key.
            Assert.Equal((Key(career).ToString(), "3"), (level.XPathSelectElement("V[@n='career']/T").Value, level.XPathSelectElement("V[@n='user_level']/U//T[@n='lower_bound']").Value));
            // The event's children are expected to include exactly one Situation and one Loot.
            var generated = careerEvent.ChildNodes.OfType<Element>().ToList();
            // The event's scorable situation is the generated situation.
            Assert.Equal(Key(generated.Single(x => x.Plug is StandardContent.Situations.Base.Situation)).ToString(), tuning.XPathSelectElement("V[@n='scorable_situation'][@t='main_event']/U/T[@n='situation']").Value);
            // loot_on_start names the generated loot.
            Assert.Equal(Key(generated.Single(x => x.Plug is StandardContent.Actions.Loot.Loot)).ToString(), tuning.XPathSelectElement("T[@n='loot_on_start']").Value);
        }

        [Fact]
        public void OddJobExportsPayAndNameAndGeneratesItsPickerDramaNode()
        {
            var gig = Create<CareerGig>("Bartender");
            // Flat pay of 120 and odd-job level 2, both set on components reached through
            // GetFirstCompo.
            gig.GetFirstCompo(CompoPlugReg.Get<CareerGigFlatPay>()).GetObject("Amount").Value = 120;
            gig.GetFirstCompo(CompoPlugReg.Get<CareerGigOddJob>()).GetObject("Level").Value = 2;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, gig);
            // The header triple starts with RabbitholeGig.
            Assert.Equal(("RabbitholeGig", "career_gig", "careers.rabbithole_career_gig"), Header(tuning));
            // gig_pay carries the flat amount.
            Assert.Equal("120", tuning.XPathSelectElement("V[@n='gig_pay']/U/T[@n='value']").Value);
            // The display name key resolves to the gig's name.
            Assert.Equal("Bartender", Strings(resources)[Convert.ToUInt32(tuning.XPathSelectElement("V[@n='_display_data']/U/V[@n='instance_display_name']/T").Value, 16)]);
            // The gig's SimData is 16 bytes long.
            Assert.Equal(16, SimData(resources, gig).Length);
            // The build generates one picker drama node as a child of the gig.
            var node = Tuning(resources, gig.ChildNodes.OfType<Element>().Single(x => x.Plug is CareerGigPickerDramaNode));
            // The node's behavior points back at the gig by key.
            Assert.Equal(Key(gig).ToString(), node.XPathSelectElement("V[@n='behavior']/U/T[@n='career_gig']").Value);
            // Odd-job level 2 becomes the lower bound of a user-level test under visibility_tests.
            Assert.Equal("2", node.XPathSelectElement("L[@n='visibility_tests']//V[@n='user_level']/U/T[@n='lower_bound']").Value);
        }

        [Fact]
        public void CareerGigPickerDramaNodeSchedulesTheGigInItsBucket()
        {
            var node = Create<CareerGigPickerDramaNode>("Offer");
            var compo = node.CreateUserCompo(CompoPlugReg.Get<CareerGigPickerDramaNodeCompo>());
            // High bucket; the gig is given as raw input.
            compo.GetObject("Bucket").Value = (uint)CareerGigOddJobBuckets.High;
            InputRefType.SetUserInput(compo.GetObject("CareerGig"), "12345");

            var tuning = Tuning(BuildAndExport(), node);

            Assert.Equal(("PickerDramaNode", "drama_node", "drama_scheduler.picker_drama_node"), Header(tuning));
            // The raw input goes into schedule_career_gig unchanged.
            Assert.Equal("12345", tuning.XPathSelectElement("V[@n='behavior'][@t='schedule_career_gig']/U/T[@n='career_gig']").Value);
            // The High bucket is written as OddJob_High.
            Assert.Equal("OddJob_High", tuning.XPathSelectElement("V[@n='scoring']/U/E[@n='bucket']").Value);
            // Created on its own, the node gets no visibility_tests, unlike the node that an odd
            // job generates.
            Assert.Null(tuning.XPathSelectElement("L[@n='visibility_tests']"));
        }

        [Fact]
        public void CareerInteractionOfAVolunteerCareerAsksForConfirmationAndRunsItsChanceCards()
        {
            var career = Create<Career>("Helper");
            // Volunteer type; the next build then generates the career interaction.
            career.GetFirstCompo(CompoPlugReg.Get<CareerType>()).GetObject("Type").Value = (uint)CareerType.CareerTypes.Volunteer;
            BuildAndExport();
            var interaction = career.ChildNodes.OfType<Element>().Single(x => x.Plug is CareerInteraction);
            // Chance cards are offered on the generated interaction.
            Assert.Contains(CompoPlugReg.Get<CareerChanceCards>(), interaction.GetAcceptedComponentPlugs());
            var card = interaction.CreateUserCompo(CompoPlugReg.Get<CareerChanceCards>()).GetCollection("Values")
                .CreateUserCompo(CompoPlugReg.Get<CareerChanceCards.Value>());
            card.GetObject("Title").Value = "A patient calls";
            card.GetObject("Text").Value = "Will you take it?";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, interaction);
            Assert.Equal(("CareerSuperInteraction", "interaction", "careers.career_interactions"), Header(tuning));
            // Cancelling requires confirmation, with a fixed text key.
            Assert.Equal("0xD42D0317", tuning.XPathSelectElement("V[@n='_cancelable_by_user'][@t='require_confirmation']/U/V[@n='text']/T").Value);
            // The chance cards export as an adventure in basic_extras.
            var adventure = tuning.XPathSelectElement("L[@n='basic_extras']/V[@t='adventure']/U");
            // The adventure's initial moment is Career_Starter.
            Assert.Equal("Career_Starter", adventure.XPathSelectElement("L[@n='_initial_moments']/U/E").Value);
            // The moment named Career_ChanceCard01 holds the first card's dialog.
            var dialog = adventure.XPathSelectElement("L[@n='_adventure_moments']/U[E='Career_ChanceCard01']/U/V/U/V[@n='_visibility']/U");
            // The dialog's title key resolves to the card's title.
            Assert.Equal("A patient calls", Strings(resources)[Convert.ToUInt32(dialog.XPathSelectElement("V[@n='title']/T").Value, 16)]);
        }

        [Fact]
        public void PaidTimeOffPhoneInteractionTestsAndOffersCareers()
        {
            var career = Create<Career>("Clerk");
            var pto = career.CreateUserCompo(CompoPlugReg.Get<CareerPTO>());

            var resources = BuildAndExport();

            // The phone interaction is owned by the PTO component's reference and generated by the
            // build.
            var phone = NewRefType.GetOwnedElement(pto.GetObject("PhoneInteraction"));
            // The phone interaction's global test names this specific career by key.
            Assert.Equal(Key(career).ToString(), Tuning(resources, phone).XPathSelectElement("L[@n='test_globals']/V/U/V/U/V/T[@n='specific_career']").Value);
            var reference = phone.GetFirstCompo(CompoPlugReg.Get<TakePTOInteraction>()).GetObject("Career");
            // The Career reference on TakePTOInteraction accepts Career elements.
            Assert.Contains(ElementPlugReg.Get<Career>(), ((ElementReferencePlug)reference.GetObject(RefPlugConfig.ElementPropertyId).Plug).ElementPlugs);
        }
    }
}
