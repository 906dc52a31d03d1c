/*
 * Loot action component that removes one specific trait. It can appear on Loot elements any number
 * of times. The schema holds a participant, a trait reference, a chance, test condition sets and
 * the ignore-global-tests flag. Building generates the referenced trait element and the test
 * condition components. Exporting relies on LootActionExportScript, which adds a "trait_remove"
 * entry and then writes the shared properties.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using StandardContent.Traits;

namespace StandardContent.Loot.Traits;

[AcceptedByElement(typeof(Loot))]
public class RemoveTraitAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
{
    public override bool AllowMultiple { get; } = true;
    public override string GroupLabel { get; } = "Trait Actions";
    public override string Label { get; } = "Remove Trait";

    /// <summary>
    /// Generates the element that Value refers to before building the test condition set
    /// components.
    /// </summary>
    public BuildScript GetBuildScript(Component component, object parameter = null)
    {
        return new RelayBuildScript(script =>
        {
            ElementMethods.GenerateElement(script.Compo, "Value");

            LootUtil.HandleTestConditionPropertyBuild(script);
        });
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript();
    }

    protected override void SetupSchema(PropSchema schema)
    {
        schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null,
            "Participant",
            "Participant",
            "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        
        // Value is the reference to the trait to remove; the export script writes it as the
        // specific trait.
        schema.Add(new RefSchemaItemCreator("Value", typeof(Trait)));
        schema.Add(LootUtil.CreateChanceSchemaItem());
        schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
        schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
    }
    
    protected class NewExportScript : LootActionExportScript
    {
        protected override TunableTuple GetActionTunable(TunableList listTunable)
        {
            // Adds a new "trait_remove" variant entry to loot_actions, one per component instance.
            return listTunable.AddVariant<TunableTuple>("trait_remove");
        }

        protected override void Run(TunableTuple actionTunable)
        {
            // Selects the "specific_trait" option of the trait variant and writes the Value
            // reference into it.
            actionTunable.SetVariant<TunableTuple>("trait", "specific_trait").Set<TunableBasic>("specific_trait",
                Compo.GetObjectProp("Value"));
        }
    }
}
