/*
 * Adds a cap on situation participants and exports its integer value to the "max_participants"
 * tuning key through the shared setter script.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;

namespace StandardContent.Situations.General
{
    [AcceptedByElement(typeof(Situation), 0)]
    public class SituationMaxParticipants : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Situation Max Participants";

        public ExportScript GetExportScript(Component component, object parameter = null)
            => new SimplePropertyTuningSetterScript("max_participants", "Value");

        protected override void SetupSchema(PropSchema schema)
        {
            // Defaults to 20 with a floor of 0 and no increment set; the "Value" key must match
            // the one GetExportScript passes to the setter.
            schema.Add("Value", new IntegarPlug { Label = "Value", DefaultValue = 20, Minimum = 0 });
        }
    }
}
