/*
 * Defines an objective type that passes when objects with given tags meet a quantity and an
 * optional total-value threshold, and exports it as tuning. OnSetup builds the editor fields: an
 * object tag list, paired comparison/value items for quantity and money, a crafted-item check flag
 * and a home-lot flag. On export, NewExportScript writes an "object_criteria" test scoped to the
 * active lot. It always exports the quantity threshold under the "all_objects" subject tests,
 * exports total_value only for a nonzero money amount, and can add extra test events. Tags reach
 * the test through the nested TagValue, which receives the test tuple as its export parameter.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{

    [AcceptedByElement(typeof(Objective))]
    public class ObjectObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim owns an object with a specified tag and a (optional) specified simoleon value.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Owned Object Objective";
        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void OnSetup(PropSchema schema)
        {
            // Batch-adds from the "ObjectTag" preset directory; each row is a TagValue writing
            // into identity_test.
            schema.Add("ObjectTags", ListPlug.Create(typeof(TagValue), new ListPlugBuildOptions { BatchAddPresetDirectories = new System.Collections.Generic.List<string> { "ObjectTag" }, Label = "Object Tags" }));
            schema.Add(ThresholdUtil.CreateComparisonItem("QuantityComparison", 1, "Quantity (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Quantity", 1, "Quantity", 1, 0));
            schema.Add(ThresholdUtil.CreateComparisonItem("MoneyComparison", 1, "Money (Comparison)"));
            // A money value of 0 means no value check, because Run exports total_value only when
            // this is nonzero.
            schema.Add(ThresholdUtil.CreateValueItem("Money", 0, "Money", 1000, int.MinValue));
            // When checked, Run appends ItemCrafted, OnInventoryChanged and OnExitBuildBuy to the
            // test's test_events.
            schema.Add("CheckAfterItemCrafted", new BooleanPlug("Check After Item Created", false));

            // Defaults to true and affects only the completion type written in Run, not
            // on_active_lot.
            schema.Add("HomeLotOnly", new BooleanPlug("Home Lot Only", true) { HelpInfo=HelpInfo.CreateSimple("If unchecked, the objective will look for objects on the active lot regardless of whether the Sim owns it or not.") });
        }
        
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            /// <summary>
            /// Selects the "object_criteria" variant of objective_test as the tuple Run fills.
            /// </summary>
            protected override TunableTuple GetTestTunable() => Tuning.SetVariant<TunableTuple>("objective_test", "object_criteria");

            protected override void Run(TunableTuple testTunable)
            {
                // Checked adds only_use_result_on_home_zone = True to use_test_result; unchecked
                // sets the variant without it.
                if (Compo.GetValueAsBool("HomeLotOnly"))
                    {Tuning.SetVariant<TunableTuple>("objective_completion_type", "use_test_result")
                            .Set<TunableBasic>("only_use_result_on_home_zone", "True");
                    }else Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                PropertyMethods.ExportCollectionCompos(this, "ObjectTags", testTunable);

                // Always written, whatever HomeLotOnly is set to.
                testTunable.Set<TunableBasic>("on_active_lot", "True");
                // Quantity and total value thresholds both go into this "all_objects" tuple, not
                // into the top-level test tuple.
                var settingsTuple = testTunable.SetVariant<TunableTuple>("subject_specific_tests", "all_objects");


                // Quantity is always exported, even when the money check is off.
                ThresholdUtil.HandleTupleExport(settingsTuple, "quantity", Compo.GetObject("Quantity"),
                    Compo.GetObject("QuantityComparison"));

                // Any nonzero amount turns the check on, negatives included; for example, 5000
                // writes total_value's "enabled" variant with the money comparison, while 0 writes
                // nothing.
                if (Compo.GetValueAsInt64("Money") != 0)
                {
                    ThresholdUtil.HandleVariantExport(settingsTuple, "total_value",
                        Compo.GetObject("Money"), Compo.GetObject("MoneyComparison"),
                        "enabled");
                }
                
                if (Compo.GetValueAsBool("CheckAfterItemCrafted"))
                {   //This is to ensure that the objective immediately picks up the Sim.
                    // The events are added to the existing test_events list, so any entries
                    // already there are kept.
                    var list = testTunable.Get<TunableList>("test_events");
                    list.Add<TunableEnum>("ItemCrafted");
                    list.Add<TunableEnum>("OnInventoryChanged");
                    list.Add<TunableEnum>("OnExitBuildBuy");
                }
                
            }


        }

        /// <summary>
        /// One row of the Object Tags list; each row adds its tag to tag_set under the "tags"
        /// variant of identity_test in the test tuple passed as parameter.
        /// </summary>
        public class TagValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter) =>
                new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).SetVariant<TunableTuple>("identity_test", "tags").Get<TunableList>("tag_set")
                        .Add<TunableEnum>(component.GetValueAsString("Value"));
                });
            
            /// <summary>
            /// The row label is the tag string, so the list shows each chosen tag.
            /// </summary>
            protected override string GenerateLabel(Component component) =>
                component.GetObject("Value").Value.ToString();


            /// <summary>
            /// Defaults to "Undefined"; the string is exported unchanged as the tag enum value.
            /// </summary>
            protected override void OnSetup(PropSchema schema) => schema.Add("Value", new StringPlug("Tag", "ObjectTag"){DefaultValue="Undefined"});
        }
    }


}
