/*
 * Adds a goal type that completes when several Sims perform the same interaction, or any
 * interaction with chosen tags, at once. Its schema holds an interaction reference, a list of tag
 * items, a Sim count of at least 1 (default 2) and a flag for outside Sims. Export fills the
 * "_goal_test" tuple with the interaction, then the tags, then the count. The nested tag item
 * class writes one enum entry per list item.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Attributes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SituationGoals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class MultipleSimsInInteractionGoal : SituationGoalType, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete if multiple Sims are performing an interaction at the same time. This can be a specific interaction or a tag.");

        public override string Label { get; } = "Multiple Sims in Interaction Goal";

        public override string TunableClass { get; } = "SituationGoalMultipleSimsInInteraction";

        public override string TunableModule { get; } = "situations.situation_goal_multi_sim";

        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Interaction") { DefaultType = RefTypes.Method, PresetDirs = { "Interaction" } });
            schema.Add(new ListItemCreator("InteractionTags") { PresetDirectories = { "InteractionTag" }, Plugs = new CompoPlug[] { CompoPlugReg.Get<TagValue>() }, Label = "Interaction Tags" });
            schema.Add("SimCount", new IntegarPlug { Label = "Sim Count", Minimum = 1, DefaultValue = 2 });
            schema.Add("AcceptSimsOutsideSituation", BooleanPlug.CreateSimple("Allow Sims Outside Situation", false));
        }

        /// <summary>
        /// One list entry holding a single interaction tag string, shown in the list by its value.
        /// </summary>
        public class TagValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script => component.GenerateElement("Value"));

            /// <summary>
            /// The parameter is cast to TunableTuple, so this export must be given the goal's test
            /// tuple, as NewExportScript does. Each item appends one enum to that tuple's "tags"
            /// list.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => ((TunableTuple)parameter).Get<TunableList>("tags").Add<TunableEnum>(component.GetStringValue("Value")));

            /// <summary>
            /// The label is the raw tag text, for example "Interaction_Chat" for a new item.
            /// </summary>
            protected override string GenerateLabel(Component component) => component.GetObjectProp("Value").Value.ToString();

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add("Value", new StringPlug { Label = "Tag", PresetDirectory = "InteractionTag", DefaultValue = "Interaction_Chat" });
            }
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                var tuple = this.Tuning.Get<TunableTuple>("_goal_test");

                tuple.Set<TunableBasic>("interaction", this.Compo.GetObjectProp("Interaction"));
                // The test tuple is passed as the parameter each TagValue casts. With two tag
                // items, its "tags" list gets two enum entries; with none, no entries are added.
                this.ExportCollectionCompos("InteractionTags", tuple);
                tuple.Set<TunableBasic>("sim_count", this.Compo.GetObjectProp("SimCount"));

                // The outside-Sims tunable is set on the tuning root, not the test tuple, and only
                // when the flag is on.
                if (this.Compo.GetBoolValue("AcceptSimsOutsideSituation"))
                {
                    this.Tuning.Set<TunableBasic>("_select_sims_outside_of_situation", "True");
                }
            }
        }
    }
}
