/*
 * Component for social and super interactions that turns on the display_name_wrappers variant and
 * adds one fixed wrapper entry gated by test condition sets. BaseExportScript fills the wrapper's
 * test list from the TestConditionSets collection, adds a sim_info_gameplay_options test, then
 * appends the wrapper entry. The notice states that this only affects display.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;
using StandardContent.TestConditions;
using System.Linq;
using Constructor.Interfaces;
using Constructor.PropertyNodes;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class ShowFameWrapper : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The game will show the \"Fame\" icon and text next to the interaction name.");
        public override string Label { get; } = "Show Fame Wrapper";
        public override string Notice { get; } = "This only causes the wrapper to appear. You need to use loot action for the interaction to ACTUALLY add the fame.";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("TestConditionSets",
                "The fame wrapper will only show if the test conditions pass.",
                true));
        }

        protected class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                // Setting the variant to enabled and then fetching the enabled tuple yields the
                // node that holds both the test list and the wrappers list.
                TunableTuple wrapper = this.Tuning.Set<TunableVariant>("display_name_wrappers", "enabled")
                    .Get<TunableTuple>("enabled");

                TunableList list = wrapper.Get<TunableList>("test");
                PropertyMethods.ExportCollectionCompos(this, "TestConditionSets", new TestConExportParams(list));

                // This must follow the collection export, since it adds the gameplay-options test
                // into the sets already written there.
                this.AddGameplayOptionsTest(list);

                wrapper.Get<TunableList>("wrappers").Add<TunableTuple>()
                    .Set<TunableBasic>("wrapper", "0xD20B3C9B");
            }

            /// <summary>
            /// Appends sim_info_gameplay_options to each child that is a list, so the test joins
            /// every exported set; children that are not lists are skipped. With no sets, it
            /// creates one set holding only that test. For example, two exported sets each gain one
            /// entry.
            /// </summary>
            private void AddGameplayOptionsTest(TunableList listTunable)
            {
                if (listTunable.ChildTunables.Any())
                {
                    foreach (Tunable tunable in listTunable.ChildTunables)
                    {
                        (tunable as TunableList)?.Add<TunableVariant>("sim_info_gameplay_options");
                    }
                }
                else
                {
                    listTunable.Add<TunableList>().Add<TunableVariant>("sim_info_gameplay_options");
                }
            }
        }
    }
}
