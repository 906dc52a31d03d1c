/*
 * Six small whim set components, each holding one Value property and copying it unchanged into one
 * tuning field on export. Cooldown Timer and General Priority attach only to objectiveless sets.
 * Timeout Retest, Priority Decay Rate, Chained Priority and Activated Priority attach only to sets
 * with objectives. Each reads Value through PropGetter from the component being exported, so the
 * key used in OnSetup and OnExport must match.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.WhimSets
{
    [AcceptedByElement(typeof(WhimSetObjectiveless))]
    public class WhimSetCooldown : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Cooldown Timer";

        protected override void OnSetup(PropSchema schema)
        {
            // Default 0 with no bounds set, so whatever integer the plug accepts is exported as
            // cooldown_timer.
            schema.Add("Value", new IntegarPlug()
            {
                Label = "Value",
                DefaultValue = 0
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("cooldown_timer", PropGetter.GetObject(args.Compo, "Value"));
        }
    }

    [AcceptedByElement(typeof(WhimSetObjectiveless))]
    public class WhimSetGeneralPriority : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "General Priority";

        protected override void OnSetup(PropSchema schema)
        {
            // Exported under the plain priority key, unlike the separately named chained and
            // activated priorities below.
            schema.Add("Value", new IntegarPlug()
            {
                Label = "Value",
                DefaultValue = 0
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("priority", PropGetter.GetObject(args.Compo, "Value"));
        }
    }

    [AcceptedByElement(typeof(WhimSet))]
    public class TimeoutRetest : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Timeout Retest";
        /// <summary>
        /// Each &amp;#xA; is the XML character reference for a line feed, keeping the line breaks
        /// of the description.
        /// </summary>
        public override string Notice { get; } = "TDESC Description: Tuning an objective here will re-test the WhimSet for contextual" +
            "&#xA;relevance upon active timer timeout; If the objective test passes," +
            "&#xA;the active timer will be refreshed. Note you can only use tests" +
            "&#xA;without data passed in, other types will result in an assert on" +
            "&#xA;load.";

        protected override void OnSetup(PropSchema schema)
        {
            // References an Objective element; the initializer sets no options, so the creator's
            // defaults apply.
            schema.Add(new RefSchemaItemCreator("Value", typeof(StandardContent.Aspirations.Objectives.Objective))
            {
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Writes the referenced objective as is; per the notice, only tests that need no data
            // passed in should be picked.
            args.Tun.Set<TunableBasic>("timeout_retest", PropGetter.GetObject(args.Compo, "Value"));
        }
    }

    [AcceptedByElement(typeof(WhimSet))]
    public class PriorityDecayRate : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Priority Decay rate";
        public override string Notice { get; } = "TDESC Description: The decay rate of a whimset's priority.  A whimset's priority will" +
            "&#xA;only decay when a whim of that whimset is active.  A whimset's" +
            "&#xA;priority will converge to the whimset's base priority.";

        protected override void OnSetup(PropSchema schema)
        {
            // Decimal value with default 0.01, stepping by 0.01 and a floor of 0 but no ceiling,
            // so a rate of 0 is allowed.
            schema.Add("Value", new DoublePlug()
            {
                Label = "Value",
                DefaultValue = 0.01,
                Minimum = 0,
                Increment = 0.01
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("priority_decay_rate", PropGetter.GetObject(args.Compo, "Value"));
        }
    }

    [AcceptedByElement(typeof(WhimSet))]
    public class ChainedPriority : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Chained Priority";
        public override string Notice { get; } = "TDESC Description: Priority for this set to be chosen if triggered by a previous whim set.";

        protected override void OnSetup(PropSchema schema)
        {
            // Range 0 to 15 with default 11; Activated Priority below allows only 0 to 10, so a
            // chained trigger can be given a value no contextual trigger can reach.
            schema.Add("Value", new IntegarPlug()
            {
                Label = "Value",
                DefaultValue = 11,
                Minimum = 0,
                Maximum = 15
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("chained_priority", PropGetter.GetObject(args.Compo, "Value"));
        }
    }

    [AcceptedByElement(typeof(WhimSet))]
    public class ActivatedPriority : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Activated Priority";
        public override string Notice { get; } = "TDESC Description: Priority for this set to be chosen if triggered by contextual events.";
        protected override void OnSetup(PropSchema schema)
        {
            // Capped at 10, five below Chained Priority's maximum of 15, with default 6.
            schema.Add("Value", new IntegarPlug()
            {
                Label = "Value",
                DefaultValue = 6,
                Minimum = 0,
                Maximum = 10
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("activated_priority", PropGetter.GetObject(args.Compo, "Value"));
        }
    }
}
