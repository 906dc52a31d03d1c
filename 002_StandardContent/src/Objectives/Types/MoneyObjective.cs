/*
 * Defines an objective that compares a Sim's money, measured as net worth, active lot value or
 * cash in hand, against a threshold. The Context option picks the measure: GetContextString turns
 * it into the tuning context string, and two IsLotContext methods, one in the export script and
 * one on the component, decide whether HomeLotOnly applies. The component-level check hides the
 * HomeLotOnly checkbox in the editor for cash in hand, and the export-level check ignores its
 * value in that case, so the two must agree.
 */
#region

using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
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
    public class MoneyObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "simoleon_value");
            }

            protected override void Run(TunableTuple testTunable)
            {
                var context = this.GetContextString();
                
                testTunable.Set<TunableEnum>("context", context);
                
                testTunable.HandleTupleExport("value_threshold", PropertyMethods.GetObjectProp(this.Compo, "Value"), PropertyMethods.GetObjectProp(this.Compo, "ValueComparison"));

                // HomeLotOnly is read only for the two lot contexts; with NetWorth and the box
                // checked, the completion type becomes a tuple with only_use_result_on_home_zone
                // set, while MoneyInHand always takes the plain use_test_result below.
                if (this.IsLotContext() && PropertyValueMethods.GetBoolValue(this.Compo, "HomeLotOnly"))
                {
                    this.Tuning.SetVariant<TunableTuple>("objective_completion_type", "use_test_result").Set<TunableBasic>("only_use_result_on_home_zone", "True");
                    
                    return;
                }
                
                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }

            private string GetContextString()
            {
                // Each enum member maps to one context string, for example ActiveLotValue gives
                // PROPERTY_ONLY; any other value throws, so a new member needs a case here.
                switch ((CompletionTypes)PropertyValueMethods.GetObjectValue(this.Compo, "Context"))
                {
                    case CompletionTypes.ActiveLotValue:
                        return "PROPERTY_ONLY";

                    case CompletionTypes.NetWorth:
                        return "NET_WORTH";

                    case CompletionTypes.MoneyInHand:
                        return "TOTAL_CASH";

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            private bool IsLotContext()
            {
                var context = (CompletionTypes) PropertyValueMethods.GetObjectValue(this.Compo, "Context");

                return context == CompletionTypes.ActiveLotValue || context == CompletionTypes.NetWorth;
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Context", OptionPlug.CreateFromEnum("Context", typeof(CompletionTypes), 0));
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000, "Value", 1000));
            schema.Add("HomeLotOnly", new BooleanPlug { Label = "Home Lot Only", CheckVisibility = this.IsLotContext, DefaultValue = true, HelpInfo = HelpInfo.CreateSimple("If unchecked, the objective will check the value of the active lot regardless of whether the Sim owns it or not.") });
        }

        /// <summary>
        /// Serves as the CheckVisibility callback of HomeLotOnly and reads Context from the nearest
        /// Component above the property, applying the same two-context rule as the export script's
        /// IsLotContext.
        /// </summary>
        private bool IsLotContext(Property property)
        {
            var context = (CompletionTypes) PropertyValueMethods.GetObjectValue(property.GetNearestAncestor<Component>(), "Context");
                
            return context == CompletionTypes.ActiveLotValue || context == CompletionTypes.NetWorth;
        }
        
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim reaches a certain amount of money in net worth, active lot value or cash in hand.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Money Objective";

        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
        
        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order, and the stored Context value is
        /// cast back to this type in three places.
        /// </summary>
        public enum CompletionTypes : uint
        {
            NetWorth,
            ActiveLotValue,
            MoneyInHand
        }
    }
}
