/*
 * Defines an editable schedule of situations, nested four levels deep: day sets, start hours, Sim
 * count ranges and weighted situations. OnExport writes the schedule into the "entries" list of a
 * tuple that a subclass supplies through GetMainTuple. It walks the nested "Values" collections in
 * order. It adds one entry per day set with seven weekday flags, and one
 * walkby_desire_by_time_of_day block per hour. For each count range it writes desired_sim_count as
 * random_in_range and appends the weighted situations. WeightedSituationValue's build step
 * generates the referenced situation. It picks a single-job setup when the parent element is a
 * ZoneDirector and a walk-by setup otherwise.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Situations.Base;
using StandardContent.Situations.Base.Types;
using StandardContent.Venues.ZoneDirectors;
using StandardContent.Venues.ZoneDirectors.Types;
using StandardContent.Situations.Base.General;

namespace StandardContent.Shared
{

    public abstract class SituationSchedule : StandardCompoPlug, IExportableTuningCompo
    {
        public override Constructor.HelpPages.HelpInfo CompoHelp { get; } = Constructor.HelpPages.HelpInfo.CreateSimple("This can be used to start situations (spawn Sims) at specific days and times.");
        public override string Label { get; } = "Situation Schedule";

        /// <summary>
        /// Subclasses choose which tuple receives the "entries" list, and it is fetched once per
        /// export.
        /// </summary>
        protected abstract TunableTuple GetMainTuple(IScriptParams args);

        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableTuple mainTuple = GetMainTuple(args);
            // Each compo here is one "Situations by Day" row, and each row becomes one tuning
            // entry.
            foreach (Component valueCompo in args.Compo.GetComposInCollection("Values", true))
            {
                TunableTuple entryTuple = mainTuple.Get<TunableList>("entries").Add<TunableTuple>();

                TunableTuple daysOfTheWeekTuple = entryTuple.Get<TunableTuple>("days_of_the_week");
                // Each key pairs an index with a day, from Sunday at 0 to Saturday at 6. The
                // values come from the boolean plugs declared in Value.OnSetup.
                daysOfTheWeekTuple.Set("0 SUNDAY", valueCompo.GetBoolValueAsString("Sunday"));
                daysOfTheWeekTuple.Set("1 MONDAY", valueCompo.GetBoolValueAsString("Monday"));
                daysOfTheWeekTuple.Set("2 TUESDAY", valueCompo.GetBoolValueAsString("Tuesday"));
                daysOfTheWeekTuple.Set("3 WEDNESDAY", valueCompo.GetBoolValueAsString("Wednesday"));
                daysOfTheWeekTuple.Set("4 THURSDAY", valueCompo.GetBoolValueAsString("Thursday"));
                daysOfTheWeekTuple.Set("5 FRIDAY", valueCompo.GetBoolValueAsString("Friday"));
                daysOfTheWeekTuple.Set("6 SATURDAY", valueCompo.GetBoolValueAsString("Saturday"));

                // Each Hour row adds a separate time-of-day block. So a day set with hours 9 and
                // 17 exports two blocks under the same entry.
                foreach (Component subValueCompo in valueCompo.GetComposInCollection("Values", true))
                {
                    TunableTuple mostBlockTuple = entryTuple.Get<TunableList>("walkby_desire_by_time_of_day").Add<TunableTuple>();
                    mostBlockTuple.Set("hour_of_day", subValueCompo.GetValueAsString("Hour", true));

                    // All count ranges under the same hour share this one tuple. Each of them
                    // writes desired_sim_count on it, and all their situations go into the same
                    // weighted_situations list.
                    TunableTuple desiredWalkbySituationsTuple = mostBlockTuple.Get<TunableTuple>("desired_walkby_situations");

                    foreach (Component subSubValueCompo in subValueCompo.GetComposInCollection("Values", true))
                    {
                        TunableTuple blockTuple = desiredWalkbySituationsTuple.SetVariant<TunableTuple>("desired_sim_count", "random_in_range");
                        // MinCount and MaxCount are read as 64-bit integers and written as decimal
                        // strings, for example 2 and 4 become "2" and "4".
                        blockTuple.Set("lower_bound", subSubValueCompo.GetValueAsInt64("MinCount").ToString());
                        blockTuple.Set("upper_bound", subSubValueCompo.GetValueAsInt64("MaxCount").ToString());

                        foreach (Component weightedSituationCompo in subSubValueCompo.GetComposInCollection("Values", true))
                        {
                            TunableTuple situationTuple = desiredWalkbySituationsTuple.Get<TunableList>("weighted_situations").Add<TunableTuple>();
                            // The situation reference and its weight are set as object properties,
                            // not as strings.
                            situationTuple.Set("situation", weightedSituationCompo.GetObject("Value", true));
                            situationTuple.Set("weight", weightedSituationCompo.GetObject("Weight", true));
                        }
                    }
                }
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions { ShouldAutoBuild = true }));
        }

        public class Value : ListValueComponentPlug
        {
            public override string Label { get; } = "Situations by Day";

            protected override void OnSetup(PropSchema schema)
            {
                // The weekdays default to on and the weekend defaults to off, so a new row covers
                // Monday to Friday.
                schema.Add("Monday", new BooleanPlug("Monday", true));
                schema.Add("Tuesday", new BooleanPlug("Tuesday", true));
                schema.Add("Wednesday", new BooleanPlug("Wednesday", true));
                schema.Add("Thursday", new BooleanPlug("Thursday", true));
                schema.Add("Friday", new BooleanPlug("Friday", true));
                schema.Add("Saturday", new BooleanPlug("Saturday", false));
                schema.Add("Sunday", new BooleanPlug("Sunday", false));
                schema.Add("Values", ListPlug.Create(typeof(SubValue), new ListPlugBuildOptions { ShouldAutoBuild = true }));
            }

            public class SubValue : ListValueComponentPlug
            {
                protected override string GenerateLabel(Component component)
                {
                    // For example, a row whose Hour is 9 shows as "Hour 9".
                    return "Hour " + component.GetValueAsString("Hour", true);
                }

                protected override void OnSetup(PropSchema schema)
                {
                    // The start hour is limited to 0 through 23 and defaults to 9.
                    schema.Add("Hour", new IntegarPlug { DefaultValue = 9, Minimum = 0, Maximum = 23, Label = "Start Hour" });
                    schema.Add("Values", ListPlug.Create(typeof(SubSubValue), new ListPlugBuildOptions { ShouldAutoBuild = true }));
                }

                public class SubSubValue : ListValueComponentPlug
                {
                    public override string Label { get; } = "Weighted Situation List";

                    protected override void OnSetup(PropSchema schema)
                    {
                        // Both counts have a minimum of 0, and nothing here ties MinCount to
                        // MaxCount.
                        schema.Add("MinCount", new IntegarPlug { Minimum = 0, Label = "Minimum Amount" });
                        schema.Add("MaxCount", new IntegarPlug { Minimum = 0, Label = "Maximum Amount" });
                        schema.Add("Values", ListPlug.Create(typeof(WeightedSituationValue), typeof(Situation), new ListPlugBuildOptions { ShouldAutoBuild = true, Label = "Situations" }));
                    }

                    public class WeightedSituationValue : ListValueComponentPlug
                    {
                        protected override void OnBuild(Component compo, object parameter)
                        {
                            // This callback sets up the situation element generated for the
                            // "Value" reference, and the setup depends on the parent element's
                            // plug.
                            compo.GenerateElement("Value", (element, prop) =>
                            {
                                if (compo.GetParentElement().Plug is ZoneDirector)
                                {
                                    // This is null when the parent zone director has no
                                    // ActiveCareerZoneDirector compo, and that null decides
                                    // whether the career settings below are applied.
                                    Component parentElementCompo = compo.GetParentElement().GetFirstCompo(CompoPlugReg.Get<ActiveCareerZoneDirector>(), true);
                                    Component situationCompo = element.GetUnownedCompo(true, CompoPlugReg.Get<SingleJobSituation>());
                                    ObjectProp valueProp = situationCompo.GetObject("Value", true);

                                    // The generated job situation is set not to replace Sims who
                                    // leave or who do not show up.
                                    valueProp.SetGenValue("ReplaceOnLeave", false);
                                    valueProp.SetGenValue("ReplaceOnNoShow", false);

                                    if (parentElementCompo != null)
                                    {
                                        // Only with a career zone director is the situation marked
                                        // as a career event. It takes that compo's Career and also
                                        // gets AllowTimeJump.
                                        valueProp.SetGenValue("IsCareerEvent", true);
                                        valueProp.SetGenValue("Career", parentElementCompo.GetObject("Career", true));
                                        element.GetUnownedCompo(true, CompoPlugReg.Get<AllowTimeJump>());
                                    }

                                    situationCompo.IsGeneratorExpanded = true;
                                    element.GetUnownedCompo(true, CompoPlugReg.Get<SurviveActiveHouseholdChange>());
                                    // The situation's duration value is set to 0 in the zone
                                    // director case.
                                    element.GetUnownedCompo(true, CompoPlugReg.Get<SituationDuration>()).SetGenValue("Value", 0);
                                }
                                else
                                {
                                    // Outside a zone director, the situation is generated as a
                                    // walk-by situation.
                                    element.GetUnownedCompo(true, CompoPlugReg.Get<WalkBySituation>()).IsGeneratorExpanded = true;
                                }
                            });
                        }

                        protected override void OnSetup(PropSchema schema)
                        {
                            schema.Add(new RefSchemaItemCreator("Value", typeof(Situation)) { Notice = "IMPORTANT: Situations used for this purpose should usually have \"Auto Invite\" set to 1 for their jobs. Use \"Minimum Amount\" and \"Maximum Amount\" to set the desired number of Sims." });
                            // Each situation's weight defaults to 1, so new entries start out
                            // equally likely.
                            schema.Add("Weight", new IntegarPlug { Label = "Weight", DefaultValue = 1 });
                        }
                    }
                }
            }
        }
    }
}
