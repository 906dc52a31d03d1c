/*
 * Exports a lot-owner test as a has_lot_owner tuple variant, driven by two checkboxes that OnSetup
 * defines, both checked by default. GetExportScript creates the script with the AutoParticipant
 * from the export parameters. Run writes into the tuple that GetTestTunable added.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Location
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class HasLotOwnerTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Has Lot Owner Test";
        public override string GroupLabel { get; } = "Location";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the active lot has an owner, regardless of who that owner is.");
        #endregion
        public ExportScript GetExportScript(Component component, object parameter) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("has_lot_owner");

            protected override void Run(TunableTuple testTunable)
            {
                // Each flag is written only when its box is unchecked, and then as False, so with
                // both defaults left checked the tuple stays empty. The two checks are
                // independent: unchecking only HasLotOwner yields a tuple holding just has_owner
                // False.
                if (!Compo.GetValueAsBool("IncludeRental")) testTunable.Set<TunableBasic>("consider_rented_lot_as_owned", "False");
                if (!Compo.GetValueAsBool("HasLotOwner")) testTunable.Set<TunableBasic>("has_owner", "False");
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("IncludeRental", new BooleanPlug("Count rented lots as owned", true), null);

            // The schema keys registered here must match the strings Run reads back through
            // GetValueAsBool.
            schema.Add("HasLotOwner", new BooleanPlug("Has Lot Owner?", true) { HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if the lot does NOT have an owner..") }, null);
        }
    }
}
