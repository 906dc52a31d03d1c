/*
 * Defines an objective that passes when the simoleons a Sim has earned from sources under one
 * money tag meet a threshold. SetupSchema declares Tag, a comparison and a value. The export
 * script selects total_simoleons_earned_by_tag, writes the tag and a threshold tuple built from
 * Value and ValueComparison, and then uses the test result for completion.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class TotalMoneyEarnedByTagObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "total_simoleons_earned_by_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The tag goes into tag_to_test, the same field name the timed interaction
                // objective uses, but its presets come from the MoneyTag directory instead of
                // InteractionTag.
                testTunable.Set<TunableEnum>("tag_to_test", PropertyMethods.GetObjectProp(this.Compo, "Tag"));
                
                testTunable.HandleTupleExport("threshold", PropertyMethods.GetObjectProp(this.Compo, "Value"), PropertyMethods.GetObjectProp(this.Compo, "ValueComparison"));

                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Tag", new StringPlug { Label = "Tag", PresetDirectory = "MoneyTag" });
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison"));
            // Value is built with the same arguments as in the money and total-money objectives,
            // so the three show matching inputs.
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000, "Value", 1000));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim earns a specified amount of simoleons from a tag. For example, with the Royalty_Books tag, the objective will be to earn simoleons by writing.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Total Money Earned by Tag Objective";

        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
