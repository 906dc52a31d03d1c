/*
 * Lets an objective set or a career objective set require only some of its objectives. It stores a
 * count with a default and minimum of 1. Its relay export script sets objective_completion_type to
 * complete_subset and writes number_required only when the count is above 1.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    [AcceptedByElement(typeof(CareerObjectiveSetElement))]
    public class CompleteSubset : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component exists, the Sim will only be required to complete the specified number of objectives, rather than all of them.");
        public override string Label { get; } = "Only Some Required";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The lambda receives the export script and reads the component and writes the tuning
            // through that script.
            return new RelayExportScript((ExportScript script) =>
            {
                int numberRequired = PropGetter.GetValueAsInt32(script.Compo, "NumberRequired");
                // A count of 1 only switches the variant to complete_subset and writes no
                // number_required. A count of 3 instead selects the complete_subset tuple and sets
                // number_required to "3".
                if (numberRequired == 1)
                {
                    script.Tuning.Set<TunableVariant>(
                        tunableName: "objective_completion_type",
                        value: "complete_subset"
                        );
                }
                else
                {
                    script.Tuning.SetVariant<TunableTuple>(
                        tunableName: "objective_completion_type",
                        variantToEnable: "complete_subset"
                        ).Set<TunableBasic>(
                        tunableName: "number_required",
                        value: numberRequired.ToString()
                        );
                }
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Minimum 1 keeps the stored count from being zero or negative.
            schema.Add("NumberRequired", new IntegarPlug()
            {
                Label = "Number Required",
                DefaultValue = 1,
                Minimum = 1
            });
        }
    }
}
