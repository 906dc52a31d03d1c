/*
 * Initial wait time component for social and mixer interactions. It mirrors the wait time
 * component but writes to the "lock_out_time_initial" variant. Export enables that variant and
 * copies LowerBound and UpperBound into its interval. Both properties have a minimum of 0 and step
 * by 60. The defaults are 240 and 480.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.SocialInteractions;

namespace StandardContent.MixerInteractions;

[AcceptedByElement(typeof(SocialInteraction))]
[AcceptedByElement(typeof(MixerInteraction))]
public class LockoutTimeInitial: StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Initial Wait Time";

    public ExportScript GetExportScript(Component component, object parameter = null)
        => new RelayExportScript(script =>
        {
            var nnode = script.Tuning.SetVariant<TunableTuple>("lock_out_time_initial", "enabled").Get<TunableTuple>("interval");
            nnode.Set<TunableBasic>("lower_bound", script.Compo.GetObjectProp("LowerBound"));
            nnode.Set<TunableBasic>("upper_bound", script.Compo.GetObjectProp("UpperBound"));
        });

    protected override void SetupSchema(PropSchema schema)
    {
        // The lower bound is added by name and plug, while the upper bound below is wrapped in a
        // PropSchemaItem. Both forms add a property.
        schema.Add("LowerBound", new IntegarPlug
        {
            Label = "Min Wait Time",
            DefaultValue = (int)240,
            Minimum  = 0,
            Increment = 60

        });
        schema.Add(new PropSchemaItem("UpperBound", new IntegarPlug
        {
            Label = "Max Wait Time",
            DefaultValue = (int)480,
            Minimum  = 0,
            Increment = 60
        }));
    }
}
