/*
 * Adds a situation duration field and exports its integer value to the "duration" tuning key
 * through the shared setter script.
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
    public class SituationDuration : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Situation Duration";

        public ExportScript GetExportScript(Component component, object parameter = null)
            => new SimplePropertyTuningSetterScript("duration", "Value");

        protected override void SetupSchema(PropSchema schema)
        {
            // Defaults to 360 with a floor of 0 and steps of 60; the "Value" key must match the
            // one GetExportScript passes to the setter.
            schema.Add("Value", new IntegarPlug { Label = "Value", DefaultValue = 360, Minimum = 0, Increment = 60 });
        }
    }
}
