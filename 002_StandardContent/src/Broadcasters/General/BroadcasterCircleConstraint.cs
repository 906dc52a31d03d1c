/*
 * Circle constraint component for broadcasters. On export it adds a "circle" variant to the
 * tuning's "constraints" list and copies the component's "Value" integer into that variant's
 * "radius". Each constraint component therefore adds one entry to the list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Broadcasters.General;

[AcceptedByElement(typeof(Broadcaster))]
public class BroadcasterCircleConstraint : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Circle Constraint";
    public override string GroupLabel { get; } = "Constraints";

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new RelayExportScript(script =>
        {
            var variantComponent = script.Tuning.Get<TunableList>("constraints")
                .AddVariant<TunableTuple>("circle");
            variantComponent.Set<TunableBasic>("radius", PropGetter.GetObject(script.Compo, "Value"));
        });
    }
    protected override void OnSetup(PropSchema schema)
    {
        // The radius defaults to 6, cannot go below 0 and changes in steps of 2.
        schema.Add(new PropSchemaItem("Value", new IntegarPlug()
        {
            Label = "Value",
            DefaultValue = 6,
            Minimum = 0,
            Increment = 2
        }));
    }
}
