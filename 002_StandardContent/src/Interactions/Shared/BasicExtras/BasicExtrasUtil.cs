/*
 * Shared timing support for basic-extras components. CreateTimingSchemaItems declares the
 * RunAtBeginning and Delay properties, and TuneTiming reads those same keys at export to write
 * timing into a tuning tuple. Any component that calls TuneTiming therefore needs the schema step
 * too.
 */
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Interactions.Shared.BasicExtras
{
    public static class BasicExtrasUtil
    {
        public static void CreateTimingSchemaItems(PropSchema schema)
        {
            schema.Add("RunAtBeginning", new BooleanPlug { Label = "Run at Beginning", HelpInfo = HelpInfo.CreateSimple("The action will start at the beginning instead of the end of the interaction.") });
            // Delay is shown only while the parent component's RunAtBeginning is on. This matches
            // TuneTiming, which ignores Delay otherwise.
            schema.Add("Delay", new IntegarPlug
            {
                Label = "Delay",
                CheckVisibility = property => PropGetter.GetValueAsBool(property.GetParentCompo(), "RunAtBeginning")
            });
        }

        public static void TuneTiming(Component component, TunableTuple tuple)
        {
            // With RunAtBeginning off, nothing is written and the tuple keeps its default timing.
            if (!PropGetter.GetValueAsBool(component, "RunAtBeginning"))
            {
                return;
            }
            var timingTuple = tuple.Set<TunableVariant>("timing", "at_beginning")
                .Get<TunableTuple>("at_beginning");
            var delay = PropGetter.GetValueAsInt64(component, "Delay");
            // A zero delay leaves offset_time unset. A Delay of 30 writes offset_time as enabled
            // with the string "30".
            if (delay != 0)
            {
                timingTuple.Set<TunableVariant>("offset_time", "enabled").Set<TunableBasic>("enabled", delay.ToString());
            }
        }
    }
}
