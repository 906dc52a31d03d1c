/*
 * Adds a goal type that completes when a Sim keeps performing an interaction for a set number of
 * Sim minutes. Its schema holds an interaction reference, a list of tag items and a duration of at
 * least 1 (default 10). Export fills the "_goal_test" tuple in order: interaction, tags, then
 * duration. Each nested tag item appends one enum to the tuple's "tags" list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Conditions;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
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
    public class TimedInteractionGoal : SituationGoalType, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when the Sim performs an interaction for a certain amount of Sim minutes.");

        public override string Label { get; } = "Timed Interaction Goal";

        public override string TunableClass { get; } = "SituationGoalInteractionTime";

        public override string TunableModule { get; } = "situations.situation_goal_interaction_time";

        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Interaction") { DefaultType = RefTypes.Method, PresetDirs = { "Interaction" } });
            schema.Add(new ListItemCreator("InteractionTags") { PresetDirectories = { "InteractionTag" }, Plugs = new CompoPlug[] { CompoPlugReg.Get<TagValue>() }, Label = "Interaction Tags" });
            schema.Add("Duration", new IntegarPlug { Label = "Duration (Sim Minutes)", Minimum = 1, DefaultValue = 10 });
        }

        /// <summary>
        /// One list entry holding a single interaction tag string, built from its Value and
        /// labelled by it.
        /// </summary>
        public class TagValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script => component.GenerateElement("Value"));

            /// <summary>
            /// The parameter must be the goal's test tuple, since it is cast to TunableTuple. Each
            /// item adds one enum entry under "tags".
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => ((TunableTuple)parameter).Get<TunableList>("tags").Add<TunableEnum>(component.GetStringValue("Value")));

            /// <summary>
            /// The label shows the tag text, for example "Interaction_Chat" for a fresh item.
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
                // The test tuple is passed to each tag item's export. Three tag items give three
                // "tags" entries; an empty list adds none.
                this.ExportCollectionCompos("InteractionTags", tuple);
                // The duration is in Sim minutes, and its minimum of 1 keeps the exported value
                // above zero.
                tuple.Set<TunableBasic>("duration", this.Compo.GetObjectProp("Duration"));
            }
        }
    }
}
