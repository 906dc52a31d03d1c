/*
 * Exports each kind of interaction, together with the elements it names or generates. The tests
 * check the XML tuning, the string table, the resource count and the project's Python script file.
 * Values, Generated and SetRef are shared with InteractionPartTests through a static import.
 * Several tests read Ann_InteractionTests.py, the script the export writes under the project id.
 * They check that AddToSnippetScript, AddInteractionToObjectScript and ImportTraitPickerScript
 * rendered the expected tuples and class.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Buffs;
using StandardContent.Buffs.Actions;
using StandardContent.Interactions.AdventureMoments;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Balloons;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Mixer;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Shared.BasicContent;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Social.Templates;
using StandardContent.Interactions.Super;
using StandardContent.Interactions.TraitPicker;
using StandardContent.Traits;
using Xunit;

namespace Constructor.Tests.Content
{
    public class InteractionTests : ContentTest
    {
        /// <summary>
        /// The values of the tunables of that name, anywhere in the tuning.
        /// </summary>
        internal static string[] Values(XElement tuning, string name)
            => tuning.Descendants().Where(e => (string)e.Attribute("n") == name).Select(e => e.Value).ToArray();


        /// <summary>
        /// Finds the one child element whose plug is of type T; Single fails the test when there is
        /// none or several.
        /// </summary>
        internal static Element Generated<T>(Element parent) => parent.ChildNodes.OfType<Element>().Single(e => e.Plug is T);

        /// <summary>
        /// Sets a reference as the editor does: its type, and for Existing the element.
        /// </summary>
        internal static void SetRef(ObjectProp reference, RefTypes type, Element element = null)
        {
            // The reference type is stored as its uint value.
            reference.GetObject(RefPlugConfig.ReferenceTypePropertyId).Value = (uint)type;
            // Only Existing needs an element; for New the export builds one, as the tests with New
            // balloon categories show.
            if (element != null)
                reference.GetObject(RefPlugConfig.ElementPropertyId).Value = new SerializableNodeReference(element);
        }

        [Fact]
        public void SocialInteractionExportsItsTemplateAndAddsItselfToTheSnippetScript()
        {
            // The name typed into InteractionName is later looked up through display_name.
            var social = Create<SocialInteraction>("Wave");
            social.CreateUserCompo(CompoPlugReg.Get<InteractionName>()).GetObject("Name").Value = "Wave Hello";
            var friendly = social.CreateUserCompo(CompoPlugReg.Get<FriendlySocialInteraction>());
            friendly.GetObject("IsGlobal").Value = false;
            // A New balloon category makes the export generate a BalloonCategory child of the
            // social.
            SetRef(friendly.GetObject("BalloonCategory"), RefTypes.New);

            var resources = BuildAndExport();

            var tuning = Tuning(resources, social);
            var balloons = Generated<BalloonCategory>(social);
            Assert.Equal(("SocialMixerInteraction", "interaction", "interactions.social.social_mixer_interaction"), Header(tuning));
            // display_name's first value is a hexadecimal string key that maps back to the entered
            // name.
            Assert.Equal("Wave Hello", Strings(resources)[Convert.ToUInt32(Values(tuning, "display_name")[0], 16)]);
            Assert.Contains(Key(balloons).ToString(), Values(tuning, "balloon_category"));
            // The generated category is itself exported, with a speech balloon type.
            Assert.Equal("SPEECH", Values(Tuning(resources, balloons), "balloon_type").Single());
            // The met-status tests name their participants.
            Assert.Contains("Actor", Values(tuning, "subject"));
            Assert.Equal(new[] { "Listeners" }, Values(tuning, "target_sim"));
            // Not global: only the template's own snippet gets the mixer.
            var script = File.ReadAllText("Ann_InteractionTests.py");
            // The tuple follows AddToSnippetScript's format: snippet 163702 paired with the
            // social's key, then a trailing comma and space.
            Assert.Contains($"((163702, {Key(social)}), )", script);
        }

        [Fact]
        public void MixerInteractionExportsItsOutcomeAndABuffGeneratesOne()
        {
            // Exactly one of the mixer's accepted component plugs is an OccasionalEvent.
            Assert.Single(ElementPlugReg.Get<MixerInteraction>().GetAcceptedComponentPlugs(), p => p is OccasionalEvent);
            var mixer = Create<MixerInteraction>("Yawn");
            var occasional = mixer.CreateUserCompo(CompoPlugReg.Get<OccasionalEvent>());
            occasional.GetCollection("Loot").CreateUserCompo(CompoPlugReg.Get<OccasionalEvent.Value>());
            // Only the lower bound is set; the upper bound exports as 1440.
            mixer.CreateUserCompo(CompoPlugReg.Get<LockoutTime>()).GetObject("LowerBound").Value = 120;
            var buff = Create<Buff>("Sleepy");
            var row = buff.CreateUserCompo(CompoPlugReg.Get<BuffMixerInteractions>()).GetCollection("Values")
                .CreateUserCompo(CompoPlugReg.Get<BuffMixerInteractions.Value>());
            // A row in the buff's mixer list makes the buff generate its own MixerInteraction
            // child.
            row.GetObject("MinLockoutInitial").Value = 60;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, mixer);
            Assert.Equal(("MixerInteraction", "interaction", "interactions.base.mixer_interaction"), Header(tuning));
            Assert.Equal(new[] { "120", "1440" }, Values(tuning, "lower_bound").Concat(Values(tuning, "upper_bound")));
            // The occasional event's loot entry and the mixer's animation are both generated as
            // children, and the tuning holds their keys.
            Assert.Equal(Key(Generated<Loot>(mixer)).ToString(), Values(tuning, "loot_list").Single());
            Assert.Equal(Key(Generated<Animation>(mixer)).ToString(), Values(tuning, "factory").Single());
            var generated = Generated<MixerInteraction>(buff);
            // The buff's interaction_items hold the generated mixer's key.
            Assert.Equal(Key(generated).ToString(), Values(Tuning(resources, buff), "interaction_items").Single());
            // The generated mixer writes two lower_bound values, 360 then 60, the latter matching
            // the row's MinLockoutInitial.
            Assert.Equal(new[] { "360", "60" }, Values(Tuning(resources, generated), "lower_bound"));
        }

        [Fact]
        public void SuperInteractionLinksAMixerForEachLoopingAnimation()
        {
            var super = Create<SuperInteraction>("Dance");
            var looping = super.CreateUserCompo(CompoPlugReg.Get<LoopingAnimations>());
            // One looping animation entry is enough for the super interaction to generate a linked
            // mixer.
            looping.GetCollection("Animations").CreateUserCompo(CompoPlugReg.Get<LoopingAnimations.AnimationValue>());

            var resources = BuildAndExport();

            // The mixer clones the entry's animation reference and the balloon category, both New
            // references that nothing had built before.
            var tuning = Tuning(resources, super);
            var mixerElement = Generated<MixerInteraction>(super);
            var mixer = Tuning(resources, mixerElement);
            Assert.Equal(("SuperInteraction", "interaction", "interactions.base.super_interaction"), Header(tuning));
            Assert.Equal(new[] { "Interaction_Super", "Interaction_All" }, tuning.Element("L").Elements().Select(e => e.Value));
            // affordance_links holds only the generated mixer's key.
            Assert.Equal(Key(mixerElement).ToString(), Values(tuning, "affordance_links").Single());
            Assert.Equal(Key(Generated<Animation>(super)).ToString(), Values(mixer, "factory").Single());
            Assert.Equal(Key(Generated<BalloonCategory>(super)).ToString(), Values(mixer, "balloon_category").Single());
        }

        [Fact]
        public void AdventureMomentSetIsExportedInsideTheInteractionThatNamesIt()
        {
            var moments = Create<AdventureMomentSet>("Moments");
            var card = moments.CreateUserCompo(CompoPlugReg.Get<ChanceCard>());
            card.GetObject("Key").Value = "Start";
            card.GetObject("DialogMessage").Value = "A stranger waves.";
            // One action button goes on the card, and its text is another localized string.
            card.GetCollection("Actions").CreateUserCompo(CompoPlugReg.Get<ChanceCard.ActionValue>()).GetObject("ButtonText").Value = "Wave back";
            var super = Create<SuperInteraction>("Walk");
            // The adventure moments component links the set into the interaction.
            var adventure = super.CreateUserCompo(CompoPlugReg.Get<InteractionAdventureMoments>());
            SetRef(adventure.GetObject("Value"), RefTypes.Existing, moments);
            // The interaction names the set as Existing and starts at the card whose key is Start.
            adventure.GetObject("InitialMomentKey").Value = "Start";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, super);
            var strings = Strings(resources);
            // The card's key and the interaction's adventure_moment_key both read Start, so the
            // set's cards are written inside this tuning.
            Assert.Equal(new[] { "Start", "Start" }, Values(tuning, "key").Concat(Values(tuning, "adventure_moment_key")));
            // Each single value is a hexadecimal string key, mapping back to the dialog message
            // and the button text.
            Assert.Equal(new[] { "A stranger waves.", "Wave back" }, Values(tuning, "single").Select(x => strings[Convert.ToUInt32(x, 16)]));
            // The set has no resource of its own: the package holds the interaction and the strings.
            Assert.Equal(2, resources.Count);
        }

        [Fact]
        public void ImmediateInteractionIsAddedToObjectsByScript()
        {
            // ImmediateInteraction accepts exactly one AddInteractionToObjects plug.
            Assert.Single(ElementPlugReg.Get<ImmediateInteraction>().GetAcceptedComponentPlugs(), p => p is AddInteractionToObjects);
            var immediate = Create<ImmediateInteraction>("Cheer");
            // The object list is comma-separated text; the non-numeric x is dropped, as the
            // expected "(14965,42,)" shows.
            immediate.CreateUserCompo(CompoPlugReg.Get<AddInteractionToObjects>()).GetObject("Objects").Value = "14965,x,42";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, immediate);
            Assert.Equal(("ImmediateSuperInteraction", "interaction", "interactions.base.immediate_interaction"), Header(tuning));
            // The immediate interaction targets objects.
            Assert.Equal("OBJECT", Values(tuning, "target_type").Single());
            // The script tuple pairs the interaction's key with the remaining object ids, in
            // AddInteractionToObjectScript's format.
            Assert.Contains($"(({Key(immediate)}, (14965,42,)), )", File.ReadAllText("Ann_InteractionTests.py"));
        }

        [Fact]
        public void TraitPickerInteractionNamesTheClassThatItsScriptWrites()
        {
            var trait = Create<Trait>("Brave");
            var picker = Create<TraitPickerInteraction>("Pick");
            var traits = picker.CreateUserCompo(CompoPlugReg.Get<TraitPickerTraits>());
            // OnlyOneAllowed set to true exports as the only_one_allowed value "True".
            traits.GetObject("OnlyOneAllowed").Value = true;
            SetRef(traits.GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<TraitPickerTraits.Value>()).GetObject("Value"), RefTypes.Existing, trait);

            var resources = BuildAndExport();

            var tuning = Tuning(resources, picker);
            // The header's class and module both come from the project id, matching the class that
            // ImportTraitPickerScript writes.
            Assert.Equal(("Ann_InteractionTests_TraitPickerSuperInteraction", "interaction", "Ann_InteractionTests"), Header(tuning));
            Assert.Equal(new[] { Key(trait).ToString(), "True" }, Values(tuning, "traits").Concat(Values(tuning, "only_one_allowed")));
            // The module is the file that the tuning's m names.
            Assert.Contains("class Ann_InteractionTests_TraitPickerSuperInteraction(PickerSuperInteraction):", File.ReadAllText("Ann_InteractionTests.py"));
        }
    }
}
