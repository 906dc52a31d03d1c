/*
 * Defines an objective type that passes when a money amount meets a threshold, and exports it as
 * tuning. The Context option picks net worth, active lot value or cash in hand, and a
 * comparison/value pair sets the threshold. HomeLotOnly is shown only for the contexts
 * IsLotContext accepts. On export, BaseExportScript writes a "simoleon_value" test holding the
 * context enum string and value_threshold, then sets the use_test_result completion type, limited
 * to the home zone only for lot contexts with HomeLotOnly checked. IsLotContext exists twice, once
 * reading the property's parent component for visibility and once reading Compo for export, so the
 * two must be changed together.
 */
using System;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{

    [AcceptedByElement(typeof(Objective))]
    public class MoneyObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {

        /// <summary>
        /// GetContextString casts the stored option back to these members; each member maps to one
        /// tuning enum string.
        /// </summary>
        public enum CompletionTypes : uint
        {
            NetWorth = 0x0u,
            ActiveLotValue = 0x1u,
            MoneyInHand = 0x2u
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim reaches a certain amount of money in net worth, active lot value or cash in hand.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Money Objective";
        public ExportScript GetExportScript(Component component, object parameter = null) => new BaseExportScript();

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Context",
                OptionPlug.CreateFromEnum("Context", typeof(CompletionTypes), (uint)CompletionTypes.NetWorth));
            // The comparison and value items are read together by ThresholdUtil.HandleTupleExport
            // in Run to build value_threshold.
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000, "Value", 1000, Int32.MinValue));
            // Hidden unless IsLotContext returns true; Run checks the context again, so a leftover
            // checked value has no effect under MoneyInHand.
            schema.Add("HomeLotOnly", new BooleanPlug
            {
                Label = "Home Lot Only",
                CheckVisibility = IsLotContext,
                DefaultValue=true,
                HelpInfo = HelpInfo.CreateSimple("If unchecked, the objective will check the value of the active lot regardless of whether the Sim owns it or not.")
            });
        }

        /// <summary>
        /// Visibility callback for HomeLotOnly: true for ActiveLotValue and NetWorth, false for
        /// MoneyInHand.
        /// </summary>
        private bool IsLotContext(Property property)
        {
            CompletionTypes type = (CompletionTypes) property.GetParentCompo().GetValueAsObject("Context");
            if (type is CompletionTypes.ActiveLotValue || type == CompletionTypes.NetWorth)
                return true;
            return false;
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {

            /// <summary>
            /// All values written in Run go into the "simoleon_value" variant of objective_test.
            /// </summary>
            protected override TunableTuple GetTestTunable() => Tuning.SetVariant<TunableTuple>("objective_test", "simoleon_value");

            protected override void Run(TunableTuple testTunable)
            {
                // GetContextString throws for an unknown Context value, so export stops instead of
                // writing an unmapped enum.
                string simoleonType = GetContextString();
                testTunable.Set<TunableEnum>("context", simoleonType);
                ThresholdUtil.HandleTupleExport(testTunable, "value_threshold",
                    Compo.GetObject("Value"), Compo.GetObject("ValueComparison"));

                // Both conditions are needed; for example, MoneyInHand with HomeLotOnly checked
                // exports plain use_test_result without the home-zone restriction.
                if (IsLotContext() && Compo.GetValueAsBool("HomeLotOnly"))
                {
                    Tuning.SetVariant<TunableTuple>("objective_completion_type", "use_test_result")
                        .Set<TunableBasic>("only_use_result_on_home_zone", "True");
                }
                else Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }

            /// <summary>
            /// Maps Context to tuning names: NetWorth → NET_WORTH, ActiveLotValue → PROPERTY_ONLY,
            /// MoneyInHand → TOTAL_CASH.
            /// </summary>
            private string GetContextString()
            {
                switch ((CompletionTypes)Compo.GetValueAsObject("Context"))
                {
                    case CompletionTypes.NetWorth:
                        return "NET_WORTH";
                    case CompletionTypes.ActiveLotValue:
                        return "PROPERTY_ONLY";
                    case CompletionTypes.MoneyInHand:
                        return "TOTAL_CASH";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// Export-side copy of the editor's IsLotContext; it reads Compo directly because there
            /// is no Property at export time.
            /// </summary>
            private bool IsLotContext()
            {
                CompletionTypes type = (CompletionTypes)Compo.GetValueAsObject("Context");
                if (type is CompletionTypes.ActiveLotValue || type==CompletionTypes.NetWorth)
                    return true;
                return false;
            }

        }
    }
}
