/*
 * Defines an objective that passes when a statistic or skill chosen by reference meets a
 * threshold. SetupSchema declares a Statistic reference to a Commodity plus a comparison and a
 * value. The export script writes the statistic and a threshold variant into the statistic test,
 * and the build script asks ElementMethods to generate an element from the Statistic property.
 */
#region

using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent;
using StandardContent.Commodities;
using StandardContent.Shared;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class StatisticObjective : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "statistic");
            }

            protected override void Run(TunableTuple testTunable)
            {
                testTunable.Set<TunableBasic>("stat", PropertyMethods.GetObjectProp(this.Compo, "Statistic"));

                // Unlike the tuple thresholds of the other objectives, this threshold goes through
                // HandleVariantExport, with value_threshold passed as an extra name.
                testTunable.HandleVariantExport("threshold", PropertyMethods.GetObjectProp(this.Compo, "Value"), PropertyMethods.GetObjectProp(this.Compo, "ValueComparison"), "value_threshold");
                
                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            // The value of this reference is read in two places: the export script's stat field
            // and the build script's GenerateElement call.
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
            {
                PresetDirGroup = PresetDirectoryGroups.Statistics,
                DefaultType = RefTypes.BothDefaultAndPersisted
            });
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 1));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim is of a certain skill level or has a statistic of a certain threshold.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Notice => "If the statistic is a skill, the object will check the skill level, otherwise it will check the exact value.";

        public override string Label => "Skill or Statistic Objective";

        #endregion

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            // The lambda ignores its script argument and captures component, so each run of the
            // relay script generates from that component's Statistic property.
            return new RelayBuildScript(script => ElementMethods.GenerateElement(component, "Statistic"));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
