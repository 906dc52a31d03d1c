/*
 * Defines an objective type that passes when matching objects are found on the active lot. These
 * are objects carrying tags from a list, in a quantity meeting a comparison, and optionally with a
 * total simoleon value meeting another. The export script selects the object_criteria test and
 * uses its result for completion, optionally only on the home zone. Nested TagValue entries write
 * the tags into the identity_test branch, while quantity and value go into the all_objects branch
 * of subject_specific_tests. An optional flag adds test events for crafting, inventory changes and
 * leaving build/buy.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using System;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class ObjectObjective : StandardCompoPlug, IExportableTuningCompo
	{
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim owns an object with a specified tag and a (optional) specified simoleon value.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Owned Object Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new ListItemCreator("ObjectTags")
            {
                PresetDirectories = { "ObjectTag" },
                Plugs = new[] { CompoPlugReg.Get<TagValue>() },
                Label = "Object Tags"
            });

            schema.Add(ThresholdUtil.CreateComparisonItem("QuantityComparison", ComparisonOption.GreaterOrEqual, "Quantity (Comparison)"));
            // Quantity defaults to 1 and Money to 0; a Money of 0 means Run exports no value
            // filter.
            schema.Add(ThresholdUtil.CreateValueItem("Quantity", 1d, "Quantity", 1, 0));

            schema.Add(ThresholdUtil.CreateComparisonItem("MoneyComparison", ComparisonOption.GreaterOrEqual, "Money (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Money", 0, "Money", 1000));

            // Only adds test events in Run; it filters nothing.
            schema.Add("CheckAfterItemCrafted", BooleanPlug.CreateSimple("Check After Item Created", false));
            schema.Add("HomeLotOnly", new BooleanPlug()
            {
                Label = "Home Lot Only",
                DefaultValue = true,
                HelpInfo = HelpInfo.CreateSimple("If unchecked, the objective will look for objects on the active lot regardless of whether the Sim owns it or not.")
            });
        }

        public ObjectObjective() { }

        /// <summary>
        /// Same shape as the crafted-tag entry, but writes into identity_test's tags branch rather
        /// than skill_or_item.
        /// </summary>
        public class TagValue : ListValueComponentPlug, IExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    // parameter must be a TunableTuple for this cast to succeed; a null parameter
                    // leaves test null, and the next call throws NullReferenceException.
                    var test = (TunableTuple)parameter;
                    test.SetVariant<TunableTuple>("identity_test", "tags")
                        .Get<TunableList>("tag_set").Add<TunableEnum>(PropertyValueMethods.GetStringValue(component, "Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                return PropertyGetter.GetObjectProp(component, "Value").Value.ToString();
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add("Value", new StringPlug()
                {
                    Label = "Tag",
                    DefaultValue = "Undefined",
                    PresetDirectory = "ObjectTag"
                });
            }
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "object_criteria");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Home-lot mode needs the tuple form of use_test_result to carry
                // only_use_result_on_home_zone; otherwise the plain variant is set.
                if (PropertyValueMethods.GetBoolValue(Compo, "HomeLotOnly"))
                    Tuning.SetVariant<TunableTuple>("objective_completion_type", "use_test_result").Set("only_use_result_on_home_zone", "True");
                else
                    Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                PropertyMethods.ExportCollectionCompos(this, "ObjectTags", testTunable);
                // Always set, so unchecking Home Lot Only still searches the active lot, as that
                // option's help text states.
                testTunable.Set("on_active_lot", "True");

                // Both the quantity and the money thresholds go into this tuple, not into
                // testTunable itself.
                var subTest = testTunable.SetVariant<TunableTuple>("subject_specific_tests", "all_objects");

                ThresholdUtil.HandleTupleExport(subTest, "quantity", PropertyMethods.GetObjectProp(Compo, "Quantity"), PropertyMethods.GetObjectProp(Compo, "QuantityComparison"));

                // With Money = 5000, total_value is enabled with 5000 and the money comparison;
                // with 0, the money comparison is never exported.
                if (PropertyValueMethods.GetInt64Value(Compo, "Money") != 0L)
                    ThresholdUtil.HandleVariantExport(subTest, "total_value", PropertyMethods.GetObjectProp(Compo, "Money"), PropertyMethods.GetObjectProp(Compo, "MoneyComparison"), "enabled");

                if (PropertyValueMethods.GetBoolValue(Compo, "CheckAfterItemCrafted"))
                {
                    // Reached only when the flag is set; with it cleared, this code adds nothing
                    // to test_events.
                    var eventList = testTunable.Get<TunableList>("test_events");
                    eventList.Add<TunableEnum>("ItemCrafted");
                    eventList.Add<TunableEnum>("OnInventoryChanged");
                    eventList.Add<TunableEnum>("OnExitBuildBuy");
                }
            }
        }
	}
}
