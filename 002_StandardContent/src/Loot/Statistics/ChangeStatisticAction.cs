/*
 * Changes a statistic on a participant by a relative amount. The schema matches
 * AddStatisticAction's and adds a numeric "Value". Its NewExportScript lets the shared
 * SetStatisticExportScript write the common fields under the "statistic_change" variant, then adds
 * the amount. A value of 0 is allowed and is exported as written.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Commodities;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class ChangeStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Change Statistic (Add or Remove by Relative Amount)";

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new SetStatisticBuildScript();
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { Variant = "statistic_change" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) { Label = "Statistic", DefaultType = RefTypes.AwareObject, PresetDirGroup = PresetDirectoryGroups.Statistics });
            // The default of 0 exports a change that leaves the statistic as it is. Increment only
            // sets the editor step of 100 and places no bound on the value, so negative amounts
            // lower the statistic.
            schema.Add("Value", new DoublePlug() { DefaultValue = 0, Increment = 100 });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : SetStatisticExportScript
        {

            /// <summary>
            /// The base call comes first and writes the shared fields. Only after that is "amount"
            /// added, taken from the "Value" property of this component.
            /// </summary>
            protected override void Run(Constructor.Tuning.TunableTuple actionTunable)
            {
                base.Run(actionTunable);
                actionTunable.Set<Constructor.Tuning.TunableBasic>("amount", PropertyMethods.GetObjectProp(Compo, "Value", true));
            }
        }
    }
}
