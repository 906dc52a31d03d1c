/*
 * Adds a situation cost field and exports its integer value to the "_cost" tuning key through the
 * shared setter script.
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
    public class SituationCost : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Situation Cost";

        public ExportScript GetExportScript(Component component, object parameter = null)
            => new SimplePropertyTuningSetterScript("_cost", "Value");

        protected override void SetupSchema(PropSchema schema)
        {
            // Defaults to 100, cannot go below 0 and steps by 50 in the editor; the "Value" key
            // here is the one GetExportScript passes to the setter.
            schema.Add("Value", new IntegarPlug { Label = "Value", DefaultValue = 100, Minimum = 0, Increment = 50 });
        }
    }
}
