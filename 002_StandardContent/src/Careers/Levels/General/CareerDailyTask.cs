/*
 * Adds a daily-task statistic to a career level. Export appends one statistic_metrics entry under
 * performance_metrics that points at the chosen commodity. That entry gets a two-point performance
 * curve and a tooltip whose text steps through six thresholded descriptions. Build configures the
 * referenced commodity with decay rate 0, initial value 0, maximum 120 and a permanent flag. This
 * makes the commodity's 0 to 120 range line up with the curve's x of 120 and the top threshold of
 * 120.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities;
using StandardContent.Commodities.General;

namespace StandardContent.Careers.Levels.General
{
    [AcceptedByElement(typeof(CareerLevel))]
    public class CareerDailyTask : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label => "Daily Task (Limited Support)";

        public override string Notice => "Setting the statistic to one of an existing career will NOT work as the loot actions to set those have test conditions to check for the career.";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple
        (
            "Sets the daily task statistic for the career level. " +
            "Currently, this only sets the commodity and doesn't provide a way to actually increase it, and therefore is limited to advanced users. " +
            "You'll need to set the statistic somewhere else in the mod, such as via a loot action."
        );

        /// <summary>
        /// DisplayText feeds the tooltip's general_description, and Commodity is a reference to a
        /// Commodity element. Both the export and build scripts read these two props by exactly
        /// these keys, so renaming a key here breaks them.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("DisplayText", new TextPlug("Display Text")
            {
                DefaultValue = "My New Daily Task ({0.String})",
                Notice = "Use ({0.String}) to display how complete the task is (Not Started, 50% complete, etc)"
            });
            schema.Add(new RefSchemaItemCreator("Commodity", typeof(Commodity)));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // Each export appends a new entry to statistic_metrics rather than replacing one,
                // so every run adds one more metric to the list.
                var tuple = (TunableTuple)script.Tuning.Get<TunableTuple>("performance_metrics").Get<TunableList>("statistic_metrics").Add<TunableTuple>();


                // Create the performance curve
                var performanceCurve = tuple.Get<TunableList>("performance_curve");
                // The first curve point is added empty, leaving its fields at the tuning defaults;
                // only the second point gets explicit values.
                performanceCurve.Add<TunableTuple>();

                // The second point maps x of 120, the commodity maximum set in the build script,
                // to y of 20.
                var xy = (TunableTuple)performanceCurve.Add<TunableTuple>();
                xy.Set<TunableBasic>("x", "120");
                xy.Set<TunableBasic>("y", "20");

                // Set the commodity
                tuple.Set<TunableBasic>("statistic", PropGetter.GetObject((IHasProps)script.Compo, "Commodity"));

                // Set the statistic description
                var desc = (TunableTuple)tuple.Set<TunableVariant>("tooltip_text", "enabled").Get<TunableTuple>("enabled");

                desc.Set<TunableBasic>("general_description", PropGetter.GetObject((IHasProps)script.Compo, "DisplayText"));

                // Six descriptions are appended in ascending order. The first has no threshold
                // set, and the rest start at 1, 30, 60, 90 and 120. Against the 120 cap, 30, 60
                // and 90 are 25%, 50% and 75%, and 120 is full.
                var descList = desc.Get<TunableList>("thresholded_descriptions");
                var t1 = (TunableTuple)descList.Add<TunableTuple>();
                t1.Set<TunableBasic>("text", "0x6E92495D");

                var t2 = (TunableTuple)descList.Add<TunableTuple>();
                t2.Set<TunableBasic>("text", "0x12D0F8FF");
                t2.Set<TunableBasic>("threshold", "1");

                var t3 = (TunableTuple)descList.Add<TunableTuple>();
                t3.Set<TunableBasic>("text", "0x5B9F01BC");
                t3.Set<TunableBasic>("threshold", "30");

                var t4 = (TunableTuple)descList.Add<TunableTuple>();
                t4.Set<TunableBasic>("text", "0x9E248205");
                t4.Set<TunableBasic>("threshold", "60");

                var t5 = (TunableTuple)descList.Add<TunableTuple>();
                t5.Set<TunableBasic>("text", "0x917BFB47");
                t5.Set<TunableBasic>("threshold", "90");

                var t6 = (TunableTuple)descList.Add<TunableTuple>();
                t6.Set<TunableBasic>("text", "0xA8DBAB9A");
                t6.Set<TunableBasic>("threshold", "120");


            });
        }

        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                // For the Commodity prop, GenerateElement hands an element e to this callback. The
                // callback sets the decay-rate, initial-value and max-value compos on e to 0, 0
                // and 120.
                ElementMethods.GenerateElement((IHasProps)script.Compo, "Commodity", (p, e) =>
                {
                    ((IHasProps)CompoCreatorUtil.GetUnownedCompo(e, true,
                        CompoPlugReg.Get<CommodityDecayRate>())).SetGenValue("Value", 0);

                    ((IHasProps)CompoCreatorUtil.GetUnownedCompo(e, true,
                        CompoPlugReg.Get<CommodityInitialValue>())).SetGenValue("InitialValue", 0);

                    ((IHasProps)CompoCreatorUtil.GetUnownedCompo(e, true,
                        CompoPlugReg.Get<CommodityMaxValue>())).SetGenValue("MaxValue", 120);

                    // The permanent-commodity compo is only attached; no values are set on it.
                    CompoCreatorUtil.GetUnownedCompo(e, true,
                        CompoPlugReg.Get<PermanentCommodity>());

                });
            });
        }
    }
}
