/*
 * Wait time component for social and mixer interactions. Export always enables the "lock_out_time"
 * variant and copies the two integer properties into its interval as lower_bound and upper_bound.
 * Both properties have a minimum of 0 and step by 60. The defaults are 360 for the lower bound and
 * 1440 for the upper bound.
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
public class LockoutTime: StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Wait Time";

    public ExportScript GetExportScript(Component component, object parameter = null)
        => new RelayExportScript(script =>
        {
            // Choosing "enabled" on the variant makes the interval tuple available. The bounds are
            // written as the raw property values.
            var nnode = script.Tuning.SetVariant<TunableTuple>("lock_out_time", "enabled").Get<TunableTuple>("interval");
            nnode.Set<TunableBasic>("lower_bound", script.Compo.GetObjectProp("LowerBound"));
            nnode.Set<TunableBasic>("upper_bound", script.Compo.GetObjectProp("UpperBound"));
        });

    protected override void SetupSchema(PropSchema schema)
    {
        // Only a minimum is given, so the upper bound is not forced to be at least the lower
        // bound.
        schema.Add("LowerBound", new IntegarPlug
        {
            Label = "Min Wait Time",
            DefaultValue = (int)360,
            Minimum  = 0,
            Increment = 60

        });
        schema.Add("UpperBound", new IntegarPlug
        {
            Label = "Max Wait Time",
            DefaultValue = (int)1440,
            Minimum  = 0,
            Increment = 60
        });
    }
}
