/*
 * Sets a participant's statistic to a random value between two bounds. It shares the build script
 * and, through NewExportScript, the export script of the other statistic actions under the
 * "statistic_set_in_range" variant. After the common fields it adds "lower_bound" and
 * "upper_bound". The defaults give a range from the DoublePlug default up to 100.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using LootAction = Constructor.Tuning.TunableTuple;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Commodities;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class SetStatisticRandomAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Set Statistic to Random Value in Range";

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new SetStatisticBuildScript();
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { Variant = "statistic_set_in_range" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) { Label = "Statistic", DefaultType = RefTypes.AwareObject, PresetDirGroup = PresetDirectoryGroups.Statistics });

            // Neither bound has a minimum, and the schema does not check them against each other,
            // so the lower bound can be set above the upper one. Both values are exported exactly
            // as entered.
            schema.Add("LowerBound", new DoublePlug() { Label = "Lower Bound", Increment = 100 });
            // With the defaults, a Sim's statistic ends up in the range from the lower bound's
            // plug default to 100.
            schema.Add("UpperBound", new DoublePlug() { Label = "Upper Bound", DefaultValue = 100, Increment = 100 });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : SetStatisticExportScript
        {

            /// <summary>
            /// The base call writes the participant and statistic first, and the two bounds are
            /// added after it. For example, 10 and 90 export lower_bound 10 and upper_bound 90.
            /// </summary>
            protected override void Run(Constructor.Tuning.TunableTuple actionTunable)
            {
                base.Run(actionTunable);
                actionTunable.Set<Constructor.Tuning.TunableBasic>("lower_bound", PropertyMethods.GetObjectProp(Compo, "LowerBound", true));
                actionTunable.Set<Constructor.Tuning.TunableBasic>("upper_bound", PropertyMethods.GetObjectProp(Compo, "UpperBound", true));
            }
        }
    }
}
