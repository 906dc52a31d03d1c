/*
 * Defines components that a situation goal element accepts, each adding one setting to the goal's
 * tuning. Every component declares its editable properties in `OnSetup` under fixed keys, and its
 * `OnExport` reads those same keys through `PropGetter` and writes them to named tunables on
 * `args.Tun`. A key renamed in one method must be renamed in the other, or export reads a property
 * that the schema never created. Each component writes only its own tunables, so goals without a
 * component keep whatever the tuning holds by default.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.Goals.General
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalCooldown : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Writes the integer from the `Value` property unchanged. The schema's minimum of 0
            // keeps it non-negative, and 0 means no cooldown time.
            args.Tun.Set<TunableBasic>("_cooldown", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new IntegarPlug() { Label = "Value", Minimum = 0, DefaultValue = 0 });
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Once the Sim has completed the goal, it won't appear again for this amount of Sim minutes.");
        public override string Label { get; } = "Cooldown";

    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class ScoreOnIterationComplete : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Whenever this component is present it also forces `display_type` to
            // `COMPLETION_ONLY`. The score is written inside an `enabled` variant rather than as a
            // plain value.
            args.Tun.Set<TunableEnum>("display_type", "COMPLETION_ONLY");
            args.Tun.SetVariant<TunableBasic>("score_on_iteration_complete", PropGetter.GetObject(args.Compo, "Value"), "enabled");
        }

        protected override void OnSetup(PropSchema schema)
        {
            // A minimum of 1 rules out a zero score for each completed iteration.
            schema.Add("Value", new IntegarPlug() { Label = "Value", Minimum = 1, DefaultValue = 1 });
        }
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Score on Iteration Complete";
    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class AudioOnGoalComplete : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("audio_sting_on_complete", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The default is a fixed resource key string that export writes out unchanged.
            schema.Add("Value", new StringPlug("Value", "Audio") { DefaultValue = "39b2aa4a:00000000:ed52c39bcc2a7111" });
        }
        public override string Label { get; } = "Audio on Goal Complete";
    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalIterations : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("_iterations", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // A minimum of 1 means every goal carrying this component needs at least one
            // completion.
            schema.Add("Value", new IntegarPlug() { Label = "Value", Minimum = 1, DefaultValue = 1 });
        }
        public override string Label { get; } = "Iterations";
    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalScore : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("_score", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The editor steps this value by 5, and no `Minimum` is set here, unlike `Cooldown`
            // and `Iterations`.
            schema.Add("Value", new IntegarPlug() { Label = "Value", Increment = 5, DefaultValue = 5 });
        }
        public override string Label { get; } = "Score";
    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Creates the `_display_data` tuple as an enabled variant. The three display fields
            // below are then each written into that tuple as their own enabled variant.
            TunableTuple display = args.Tun.SetVariant<TunableTuple>("_display_data", "enabled");
            display.SetVariant<TunableBasic>("instance_display_tooltip", PropGetter.GetObject(args.Compo, "Tooltip"), "enabled");
            display.SetVariant<TunableBasic>("instance_display_icon", PropGetter.GetObject(args.Compo, "Icon"), "enabled");
            display.SetVariant<TunableBasic>("instance_display_name", PropGetter.GetObject(args.Compo, "Name"), "enabled");
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The keys `Name`, `Tooltip` and `Icon` must match the strings that `OnExport` reads.
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Tooltip", new TextPlug("Tooltip"));
            schema.Add("Icon", new ImagePlug() { Label = "Icon" });
        }

        public override string Label { get; } = "Situation Goal Info";
    }
}
