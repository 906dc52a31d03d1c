/*
 * Exports a perk test as a bucks_perks_test tuple variant. Run writes the chosen perk reference,
 * the test_if_unlocked and invert flags, the participant, and optionally a requires_same_club
 * variant naming a second participant, all read from the items OnSetup registers. HasPerk and
 * Inverted combine as described in the Inverted help text, so leaving both at their defaults
 * writes neither flag. GetExportScript creates the script and copies in the AutoParticipant from
 * the export parameters.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class PerkTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Perk Test";
        public override string GroupLabel { get; } = "Misc";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim has the specified business, club or occult perk.");
        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("bucks_perks_test");

            protected override void Run(TunableTuple testTunable)
            {
                // The Perk value is passed as the object that GetObject returns, with mustExist
                // true, rather than as a string like the other entries.
                testTunable.Set<TunableBasic>("bucks_perk", Compo.GetObject("Perk", mustExist: true));

                // test_if_unlocked False and invert True are each written only when they differ
                // from the checkbox defaults. Per the table in the help text, unchecking HasPerk
                // and checking Inverted together make a Sim with the perk pass again.
                if (!Compo.GetValueAsBool("HasPerk"))
                    testTunable.Set<TunableBasic>("test_if_unlocked", "False");

                if (Compo.GetValueAsBool("Inverted"))
                    testTunable.Set<TunableBasic>("invert", "True");

                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);

                // SameClubAsTarget is a second participant item. Only a non-empty string enables
                // requires_same_club, and that string is written as the enum value, so an empty
                // selection leaves the variant unset.
                var value = Compo.GetValueAsString("SameClubAsTarget", isRequired: true);
                if (!string.IsNullOrEmpty(value))
                    testTunable.SetVariant<TunableEnum>("requires_same_club", "enabled", value);
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));

            schema.Add(new RefSchemaItemCreator("Perk")
            {
                PresetDirs = { "BucksPerk" },
                DefaultType = RefTypes.Input
            });

            schema.Add("HasPerk", new BooleanPlug("Has Perk?", true) { HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if the Sim does NOT have the perk.") }, null);

            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "SameClubAsTarget", "Require Same Club as Target Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            schema.Add("Inverted", new BooleanPlug("Inverted", false) { HelpInfo = HelpInfo.CreateSimple("TDESC Description: If checked, the results of the test will be inverted. &#xA;The truth table is as follows for sim with the perk:&#xA;test_if_unlocked is true and invert is false: True&#xA;" +
                "test_if_unlocked is true and invert is true: False&#xA;test_if_unlocked is false and invert is false: False&#xA;test_if_unlocked is false and invert is true: True") }, null);
        }
    }
}
