/*
 * Exports each element type that interactions and buffs refer to. Each test then checks the tuning
 * header, key tunables and, where they are written, SimData bytes or side resources. Values,
 * Generated and SetRef come in through the static import of InteractionTests. Each test builds its
 * elements, runs BuildAndExport once and reads the results.
 */
using System;
using System.Linq;
using System.Text;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Broadcasters;
using StandardContent.Broadcasters.Effects;
using StandardContent.Broadcasters.General;
using StandardContent.Buffs;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Animations.Types;
using StandardContent.Interactions.Balloons;
using StandardContent.PieMenuCategories;
using StandardContent.ScreenSlams;
using Xunit;
using static Constructor.Tests.Content.InteractionTests;

namespace Constructor.Tests.Content
{
    /// <summary>
    /// The element types that interactions and buffs name: animations, balloons, pie menu
    /// categories, screen slams and broadcasters.
    /// </summary>
    public class InteractionPartTests : ContentTest
    {
        [Fact]
        public void AnimationReferenceWritesItsStateMachineBesideTheTuning()
        {
            var animation = Create<Animation>("Nod");
            animation.CreateUserCompo(CompoPlugReg.Get<SimpleAnimation>()).GetObject("StandingFullBodyAnimation").Value = "a2a_nod";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, animation);
            // Single also asserts that exactly one resource of type 0x02D5DF13 was written for the
            // animation.
            var stateMachine = resources.Single(r => r.Key.Type == 0x02D5DF13);
            Assert.Equal(("AnimationElement", "animation", "animation.animation_element"), Header(tuning));
            // asm_key holds the state machine's key as type, zero group and hexadecimal instance,
            // so the tuning points at that very resource.
            Assert.Equal($"02d5df13:00000000:{stateMachine.Key.Instance:X}", Values(tuning, "asm_key").Single());
            // The state machine is read as UTF-8 text, which must contain the clip name set above.
            Assert.Contains("@ClipController(clip=a2a_nod, loop_count=#1)", Encoding.UTF8.GetString(stateMachine.Value));
        }

        [Fact]
        public void BalloonCategoryListsItsBalloons()
        {
            var balloons = Create<BalloonCategory>("Thoughts");
            balloons.CreateUserCompo(CompoPlugReg.Get<Balloons>()).GetCollection("Values")
                .CreateUserCompo(CompoPlugReg.Get<Balloons.Value>()).GetObject("Weight").Value = 3;
            balloons.CreateUserCompo(CompoPlugReg.Get<SpeechBalloons>());

            var tuning = Tuning(BuildAndExport(), balloons);

            Assert.Equal(("BalloonCategory", "balloon", "balloon.balloon_category"), Header(tuning));
            // Concat fixes the order: weights first, then balloon types.
            Assert.Equal(new[] { "3", "SPEECH" }, Values(tuning, "weight").Concat(Values(tuning, "balloon_type")));
        }

        [Fact]
        public void PieMenuCategoryWritesNameIconAndParentIntoTuningAndSimData()
        {
            var category = Create<PieMenuCategory>("Fun");
            category.CreateUserCompo(CompoPlugReg.Get<PieMenuCategoryName>()).GetObject("Value").Value = "Fun Stuff";
            category.CreateUserCompo(CompoPlugReg.Get<PieMenuCategoryIcon>());
            // The icon and parent components are added with their defaults.
            category.CreateUserCompo(CompoPlugReg.Get<PieMenuCategoryParent>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, category);
            var simData = SimData(resources, category);
            // The icon key splits into type, group and instance fields.
            var icon = Values(tuning, "_icon").Single().Split(':');
            Assert.Equal(("PieMenuCategory", "pie_menu_category", "interactions.pie_menu_category"), Header(tuning));
            // SimData offset 68 holds the name's string key, which is looked up in the exported
            // string table.
            Assert.Equal("Fun Stuff", Strings(resources)[BitConverter.ToUInt32(simData, 68)]);
            // Offsets 80 and 88 hold the icon's instance and type, matching fields 2 and 0 of the
            // tuning's key.
            Assert.Equal(Convert.ToUInt64(icon[2], 16), BitConverter.ToUInt64(simData, 80));
            Assert.Equal(Convert.ToUInt32(icon[0], 16), BitConverter.ToUInt32(simData, 88));
            // The parent, left at its default, exports as 129388 both in the tuning and at SimData
            // offset 0x60.
            Assert.Equal(("129388", 129388ul), (Values(tuning, "_parent").Single(), BitConverter.ToUInt64(simData, 0x60)));
        }

        [Fact]
        public void ScreenSlamIsASnippetWithTitleAndSize()
        {
            var slam = Create<ScreenSlam>("Win");
            var info = slam.CreateUserCompo(CompoPlugReg.Get<ScreenSlamInfo>());
            info.GetObject("Title").Value = "You Win";
            info.GetObject("Size").Value = 2u;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, slam);
            Assert.Equal(("ScreenSlam", "snippet", "snippets"), Header(tuning));
            // title holds a hexadecimal string key that maps back to the entered title.
            Assert.Equal("You Win", Strings(resources)[Convert.ToUInt32(Values(tuning, "title").Single(), 16)]);
            // The numeric size 2 is written as the enum name EXTRA_LARGE.
            Assert.Equal("EXTRA_LARGE", Values(tuning, "screen_slam_size").Single());
        }

        [Fact]
        public void BroadcasterPulsesItsLootAndBuffEffects()
        {
            var buff = Create<Buff>("Cheered");
            var broadcaster = Create<Broadcaster>("Aura");
            broadcaster.CreateUserCompo(CompoPlugReg.Get<PulseFrequency>()).GetObject("Value").Value = 12;
            // An empty LootEffect entry is enough for the broadcaster to generate a Loot child,
            // whose key fills loot_list.
            broadcaster.CreateUserCompo(CompoPlugReg.Get<LootEffect>()).GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<LootEffect.Value>());
            // The buff effect points at an existing buff, so buff_type carries that buff's key.
            SetRef(broadcaster.CreateUserCompo(CompoPlugReg.Get<BuffEffect>()).GetObject("Buff"), RefTypes.Existing, buff);

            var resources = BuildAndExport();

            var tuning = Tuning(resources, broadcaster);
            Assert.Equal(("Broadcaster", "broadcaster", "broadcasters.broadcaster"), Header(tuning));
            // PulseFrequency 12 is written as cooldown_time.
            Assert.Equal("12", Values(tuning, "cooldown_time").Single());
            Assert.Equal(Key(Generated<Loot>(broadcaster)).ToString(), Values(tuning, "loot_list").Single());
            Assert.Equal(Key(buff).ToString(), Values(tuning, "buff_type").Single());
        }
    }
}
