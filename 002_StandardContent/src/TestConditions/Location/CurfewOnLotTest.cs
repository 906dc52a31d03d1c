/*
 * Exports a curfew test: the export script adds a curfew_active tuple variant and fills it from
 * the single CurfewActive checkbox that OnSetup defines. GetExportScript builds a new script for
 * each export and copies in the AutoParticipant from the export parameters. The script's Run then
 * receives the tuple that GetTestTunable created.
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
    public class CurfewOnLotTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Curfew on Lot Test";
        public override string GroupLabel { get; } = "Location";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if there is a curfew on the active lot.");
        #endregion

        /// <summary>
        /// The parameter is cast to TestConExportParams, so passing any other type throws an
        /// InvalidCastException.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("curfew_active");

            protected override void Run(TunableTuple testTunable)
            {
                // The key is written only when the box is unchecked, and then as False. With the
                // default of checked, nothing is added, so the exported tuple carries no
                // curfew_active entry at all.
                if (!Compo.GetValueAsBool("CurfewActive"))
                    testTunable.Set<TunableBasic>("curfew_active", "False");
            }
        }

        protected override void OnSetup(PropSchema schema) =>
            schema.Add("CurfewActive", new BooleanPlug("Curfew Active?", true) { HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if there is NOT a curfew on the active lot.") }, null);
    }
}
