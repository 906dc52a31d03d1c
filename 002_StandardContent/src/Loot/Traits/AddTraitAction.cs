/*
 * Gives a trait to a loot participant. A TraitRefHandler supplies both the schema item for the
 * trait and part of the build step, and the build step also handles the test-condition property.
 * On export, NewExportScript adds a "trait_add" variant to the loot list and writes the property
 * named "Value" into "trait".
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using StandardContent.Traits;
using StandardContent.Utilities;
using LootAction = Constructor.Tuning.TunableTuple;
using StandardContent.TestConditions;

namespace StandardContent.Loot.Traits
{
    [AcceptedByElement(typeof(Loot))]
    public class AddTraitAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Trait Actions";
        override public string Label => "Add Trait";

        /// <summary>
        /// A single handler instance serves each place that needs the trait reference: the schema
        /// item in SetupSchema and the build step in GetBuildScript.
        /// </summary>
        public TraitRefHandler RefHandler { get; } = new TraitRefHandler();


        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            // The handler's build step runs first, then the build of the test-condition property;
            // both work on the same script.
            return new StandardExportScripts.RelayBuildScript(script =>
            {
                RefHandler.HelpBuildScript(script);
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            schema.Add(RefHandler.GetSchemaItem());

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        protected class NewExportScript : LootActionExportScript
        {
            protected override LootAction GetActionTunable(TunableList listTunable)
            {
                // Unlike the statistic actions, there is no outer "statistics" wrapper here; the
                // "trait_add" variant is added to the list directly.
                return listTunable.AddVariant<LootAction>("trait_add");
            }

            protected override void Run(LootAction actionTunable)
            {
                // Export reads the property named "Value". The schema item from RefHandler has to
                // store the trait under that key, or export will not find it.
                actionTunable.Set<TunableBasic>("trait", PropertyMethods.GetObjectProp(Compo, "Value", true));
            }
        }

    }
}
