/*
 * Defines the "At Work Test" condition. OnSetup declares three editable properties, and the nested
 * NewExportScript reads them back by the same keys to write an at_work variant. GetExportScript
 * creates that script and passes along the AutoParticipant from the export parameter, which the
 * script uses when writing the subject participant.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;
using Constructor.HelpPages;

namespace StandardContent.TestConditions.Careers
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class AtWorkTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "Careers";
        public override string Label { get; } = "At Work Test";

        /// <summary>
        /// The parameter must be a TestConExportParams. A null or other-typed argument makes the
        /// cast throw before any script is created.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The option is stored as the numeric value of ActiveOnlyOptions. Keep the enum order
            // matched with the switch in Run.
            schema.Add("ActiveOnly", OptionPlug.CreateFromEnum("Active? (Get to Work)", typeof(ActiveOnlyOptions)));
            schema.Add("IsAtWork", new BooleanPlug() { Label = "Is At Work?", DefaultValue = true, HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if the Sim is at work. If unchecked, the test will pass if the Sim is NOT at work.") }, null);
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant", helpText: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        }

        /// <summary>
        /// Any (0) writes no restriction. The other two both write the active_work_restriction
        /// variant, but in opposite ways.
        /// </summary>
        protected enum ActiveOnlyOptions : uint
        {
            Any,
            ActiveOnly,
            InactiveOnly
        }

        #region Export Script
        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("at_work");
            }
            protected override void Run(TunableTuple testTunable)
            {
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
                // Any falls through the switch, so active_work_restriction is left out of the
                // export entirely.
                switch((ActiveOnlyOptions)Compo.GetObject("ActiveOnly").Value)
                {
                    case ActiveOnlyOptions.ActiveOnly: TuneActiveOnly(testTunable); break;
                    case ActiveOnlyOptions.InactiveOnly: TuneInactiveOnly(testTunable); break;
                }
                // This is written on every export, unlike the restriction, so an unchecked box
                // still exports a value instead of being omitted.
                testTunable.Set<TunableBasic>("is_at_work", Compo.GetBoolValueAsString("IsAtWork"));
            }

            private void TuneActiveOnly(TunableTuple testTunable)
            {
                // This enables the variant with isOverride and no value, whereas TuneInactiveOnly
                // enables the same variant with the value False.
                testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", isOverride: true);
            }
            private void TuneInactiveOnly(TunableTuple testTunable)
            {
                testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", "False");
            }
        }
        #endregion
    }
}
