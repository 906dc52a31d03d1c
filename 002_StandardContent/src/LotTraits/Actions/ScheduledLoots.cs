/*
 * Exports scheduled loots for a lot trait. The outer compo exports each Value in "Values" against
 * one shared tuning. Each Value adds a single entry to "schedule_entries" with its days, duration,
 * optional random start and start time. It then exports its "Actions" list, handing that schedule
 * entry down. Each LootValue adds a "loot" variant to the entry's "actions", sets behavior and
 * distribution from its options, and hands the variant to its LootResourceValue entries. Those
 * entries append their loot export strings to the variant's "loots". At every level the parameter
 * carries the nearest enclosing tuple.
 */
using System;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Buffs;

namespace StandardContent.LotTraits.Actions
{
    [AcceptedByElement(typeof(LotTrait), 0)]
    public class ScheduledLoots : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Every Value is exported against the same tuning, so all schedule entries collect
            // under the one "schedule" tuple.
            return new RelayExportScript(script => PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Each entry is one scheduled time window with its own actions.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions { ShouldAutoBuild = true }));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loots will run at specific times of specific days.");
        public override string GroupLabel { get; } = "■ Actions";
        public override string Label { get; } = "Scheduled Loots";

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    // Add() creates a fresh entry for each Value, so two Values give two schedule
                    // entries.
                    var schedule = script.Tuning.Get<TunableTuple>("schedule").Get<TunableList>("schedule_entries").Add();

                    // Day keys carry their index prefix. Each is set from the matching boolean
                    // property as text.
                    var days = schedule.Get<TunableTuple>("days_available");
                    days.Set("0 SUNDAY", PropGetter.GetBoolValueAsString(script.Compo, "Sunday"));
                    days.Set("1 MONDAY", PropGetter.GetBoolValueAsString(script.Compo, "Monday"));
                    days.Set("2 TUESDAY", PropGetter.GetBoolValueAsString(script.Compo, "Tuesday"));
                    days.Set("3 WEDNESDAY", PropGetter.GetBoolValueAsString(script.Compo, "Wednesday"));
                    days.Set("4 THURSDAY", PropGetter.GetBoolValueAsString(script.Compo, "Thursday"));
                    days.Set("5 FRIDAY", PropGetter.GetBoolValueAsString(script.Compo, "Friday"));
                    days.Set("6 SATURDAY", PropGetter.GetBoolValueAsString(script.Compo, "Saturday"));

                    // Duration is in hours. The plug allows 0 and sets no maximum.
                    schedule.Set("duration", PropGetter.GetValueAsString(script.Compo, "Duration", true));

                    // "random_start" is only written when checked. Unchecked leaves the key unset
                    // rather than writing "False".
                    if (PropGetter.GetValueAsBool(script.Compo, "RandomStart"))
                    {
                        schedule.Set("random_start", "True");
                    }

                    // Hour and minute come from plugs limited to 0–23 and 0–59, with a default
                    // start of 9:00.
                    var startTime = schedule.Get<TunableTuple>("start_time");
                    startTime.Set("hour", PropGetter.GetValueAsString(script.Compo, "Hour", true));
                    startTime.Set("minute", PropGetter.GetValueAsString(script.Compo, "Minute", true));

                    // The schedule entry is passed as the final argument and reaches each
                    // LootValue as the parameter it casts to TunableTuple.
                    PropertyMethods.ExportCollectionCompos(script.Compo, "Actions", script.Tuning, null, schedule);
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Actions", ListPlug.Create(typeof(LootValue), new ListPlugBuildOptions { ShouldAutoBuild = true }));

                // Monday through Friday are created with true. Saturday and Sunday are created
                // without that argument.
                schema.Add("Monday", new BooleanPlug("Monday", true));
                schema.Add("Tuesday", new BooleanPlug("Tuesday", true));
                schema.Add("Wednesday", new BooleanPlug("Wednesday", true));
                schema.Add("Thursday", new BooleanPlug("Thursday", true));
                schema.Add("Friday", new BooleanPlug("Friday", true));
                schema.Add("Saturday", new BooleanPlug("Saturday"));
                schema.Add("Sunday", new BooleanPlug("Sunday"));

                schema.Add("Hour", new IntegarPlug {DefaultValue = 9, Minimum = 0, Maximum = 23, Label = "Start Hour"});
                schema.Add("Minute", new IntegarPlug {DefaultValue = 0, Minimum = 0, Maximum = 59, Label = "Start Minute"});
                // Only a minimum is given, so any non-negative hour count is accepted.
                schema.Add("Duration", new IntegarPlug { DefaultValue = 1, Minimum = 0, Label = "Duration (Hours)", Notice = "This effects the time frame the loot can run, not the length of buffs, situations, etc." });
                schema.Add("RandomStart", new BooleanPlug { Label = "Random Start", HelpInfo = HelpInfo.CreateSimple("If checked, the action will start at a random point within the time frame. If unchecked, it will start at the beginning of the timeframe or when the lot is loaded.") });
            }

            public override string Label { get; } = "Scheduled Loot";

            public class LootValue : ListValueComponentPlug, ILegacyExportableTuningCompo
            {
                public ExportScript GetExportScript(Component component, object parameter)
                {
                    // The parameter must be the schedule entry tuple. Any other type throws
                    // InvalidCastException here, and null leaves Tuple null until Run reads it.
                    return new LootValueExportScript { Tuple = (TunableTuple)parameter };
                }

                protected override string GenerateLabel(Component component)
                {
                    // With no Loot object the label is null. Otherwise RefPlug builds the label
                    // from that object.
                    var loot = PropGetter.GetObject(component, "Loot", false);

                    if (loot == null)
                    {
                        return null;
                    }

                    return RefPlug.GenerateLabel(loot);
                }

                protected override void OnSetup(PropSchema schema)
                {
                    // Each entry is a LootResourceValue that holds one Loot reference.
                    schema.Add("Loot", ListPlug.Create(typeof(LootResourceValue), typeof(StandardContent.Actions.Loot.Loot), new ListPlugBuildOptions { ShouldAutoBuild = true }));

                    schema.Add("Condition", OptionPlug.CreateFromEnum("Condition", typeof(Condition)));
                    // ApplyTo defaults to AllSims explicitly. The Notice points non-Sim actions
                    // toward SelectedSimOnly.
                    var applyTo = OptionPlug.CreateFromEnum("Apply To", typeof(ApplyTo), (uint)ApplyTo.AllSims);
                    applyTo.Notice = "This should be set to \"Selected Sim Only\" for actions that aren't related to the Sims themselves, such as starting situations.";
                    schema.Add("ApplyTo", applyTo);
                }

                public override string Label { get; } = "Loot Action";

                /// <summary>
                /// Values are read back in TuneCondition. Once has no case there, so it leaves
                /// "behavior" unset.
                /// </summary>
                protected enum Condition : uint
                {
                    Once,
                    OnceIfSelectedSimIsOnLot,
                    OnceIfAnySimIsOnLot
                }

                /// <summary>
                /// AllSims has no case in TuneApplyTo, so it leaves "loot_distribution" unset.
                /// </summary>
                protected enum ApplyTo : uint
                {
                    AllSims,
                    SelectedSimOnly,
                    RandomSimOnLot
                }

                public class LootResourceValue : ListValueComponentPlug, ILegacyExportableTuningCompo
                {
                    public ExportScript GetExportScript(Component component, object parameter)
                    {
                        // Same pattern as the exit-loot list, but the target is the variant passed
                        // in as the parameter, not the root tuning.
                        return new RelayExportScript(script => ((TunableTuple)parameter).Get<TunableList>("loots").AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true))));
                    }

                    protected override void OnSetup(PropSchema schema)
                    {
                        schema.Add(new RefSchemaItemCreator("Value", typeof(StandardContent.Actions.Loot.Loot)) {ShouldAutoBuild = true});
                    }
                }

                public class LootValueExportScript : ExportScript
                {
                    public TunableTuple Tuple { get; set; }

                    protected override void Run()
                    {
                        // Each LootValue adds its own "loot" variant, so its options and loots
                        // stay separate from its siblings'.
                        var variant = Tuple.Get<TunableList>("actions").AddVariant("loot");

                        TuneCondition(variant);
                        TuneApplyTo(variant);

                        // The variant is handed down, so each LootResourceValue appends to this
                        // variant's "loots".
                        PropertyMethods.ExportCollectionCompos(Compo, "Loot", Tuning, null, variant);
                    }

                    void TuneCondition(TunableTuple variant)
                    {
                        // For example, OnceIfAnySimIsOnLot writes behavior "ONCE_IF_SIMS_EXIST".
                        switch ((Condition)PropGetter.GetValueAsObject(Compo, "Condition"))
                        {
                            case Condition.OnceIfSelectedSimIsOnLot:
                                variant.Set("behavior", "ONCE_IF_ACTIVE_SIM_ON_LOT");
                                break;
                            case Condition.OnceIfAnySimIsOnLot:
                                variant.Set("behavior", "ONCE_IF_SIMS_EXIST");
                                break;
                        }
                    }

                    void TuneApplyTo(TunableTuple variant)
                    {
                        // Both handled choices set the "loot_distribution" variant with isOverride
                        // true. For example, RandomSimOnLot selects "random_sim_on_lot".
                        switch ((ApplyTo)PropGetter.GetValueAsObject(Compo, "ApplyTo"))
                        {
                            case ApplyTo.SelectedSimOnly:
                                variant.SetVariant("loot_distribution", "active_sim_only", isOverride: true);
                                break;
                            case ApplyTo.RandomSimOnLot:
                                variant.SetVariant("loot_distribution", "random_sim_on_lot", isOverride: true);
                                break;
                        }
                    }
                }
            }
        }
    }
}
