/*
 * Global modifier that makes the buffs in its list exclude each other. When a listed buff is
 * built, Run generates that entry's removal loot, a remove-buffs action that names every other
 * listed buff. It then adds an entry cloned from the removal loot prop to the buff's
 * loot-on-addition component. ShouldRun and GetItem both scan the same "Values" list for an entry
 * that references the buff being built.
 */
using Constructor;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Elements;
using StandardContent.Buffs;
using StandardContent.Actions.Loot;
using StandardContent.Buffs.Actions;
using StandardContent.Actions.Loot.Buffs;
using Constructor.PropertyNodes;
using Constructor.Attributes;

namespace StandardContent.GlobalModifiers;

[AcceptedByElement(typeof(GlobalModifiersController))]
public class TwoWayBuffConflicts : GlobalModifierComponent
{
    public override bool AllowMultiple { get; } = true;
    public override string Label { get; } = "Two-Way Buff Conflicts";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If a Sim receives one buff in this list, all others will be removed.");

    /// <summary>
    /// One list entry: a buff reference and the loot element generated for it.
    /// </summary>
    public class Value : ListValueComponentPlug
    {
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Buffs.Buff)) { Mode = RefSchemaItemCreator.TypeMode.Automatic, DefaultType = RefTypes.Existing } );
            schema.Add(new RefSchemaItemCreator("RemovalLoot", typeof(Loot)) { Mode = RefSchemaItemCreator.TypeMode.Automatic, Label = "Removal Loot" } );
        }
    }

    protected override void OnSetup(PropSchema schema)
    {
        schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Buffs.Buff),
            new ListPlugBuildOptions { IgnoreAutoPresetGroups = true }));
    }

    public override void Run(Component globalCompo, BuildScript script)
    {
        // The script must be a buff GlobalBuildScript, or this cast throws an
        // InvalidCastException, and the same holds in ShouldRun.
        var globalScript = (Buffs.Buff.GlobalBuildScript)script;
        // Run is reached only after ShouldRun found an entry for this element, so GetItem returns
        // that entry here.
        Component item = GetItem(globalCompo, globalScript.Element);

        // This is read before generation, and it later serves as the owner and the clone source of
        // the on-addition loot entry.
        var existingLoot = PropGetter.GetObject(item, "RemovalLoot");

        ElementMethods.GenerateElement(item, "RemovalLoot", (prop, element) =>
        {
            CollectionProp lootBuffActions = PropGetter.GetCollection(
                CompoCreatorUtil.GetOwnedCompo(element, prop, CompoPlugReg.Get<RemoveBuffsAction>(), false), 
                "Values");

            // Every entry advances the index, including the skipped one. For buffs A, B and C with
            // C being built, A and B fill slots 0 and 1, and slot 2 stays unused.
            int index = 0;

            foreach (Component conflictingBuffListItem in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(globalCompo, "Values"), true, null))
            {
                ObjectProp conflictingBuffProp = PropGetter.GetObject(conflictingBuffListItem, "Value");
                
                var conflictingBuffElement = RefPlug.GetReferencedElement(conflictingBuffProp);

                // Skipping the buff being built keeps it from removing itself.
                if (conflictingBuffElement != globalScript.Element)
                {
                    ExistingRefType.SetGenElement(
                        PropGetter.GetObject(CompoCreatorUtil.GetOwnedCompo(lootBuffActions, new CompoOwner(prop, index), true, null),
                            "Value"), conflictingBuffElement);
                }

                ++index;
            }
        });

        // Gets the buff element's LootOnAddition component and its "Values" list of loot entries.
        var onAdditionLootActions = PropGetter.GetCollection(
            CompoCreatorUtil.GetUnownedCompo(globalScript.Element, false, CompoPlugReg.Get<LootOnAddition>()), 
            "Values");

        Component onAdditionLoot = CompoCreatorUtil.GetOwnedCompo(onAdditionLootActions, existingLoot, null, false);

        PropertyMethods.CloneProp(existingLoot, onAdditionLoot, "Value");
    }

    public override bool ShouldRun(Component globalCompo, BuildScript script)
    {
        var globalScript = (Buffs.Buff.GlobalBuildScript)script;

        foreach (Component item in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(globalCompo, "Values"), true, null))
        {
            if (RefPlug.GetReferencedElement(PropGetter.GetObject(item, "Value")) == globalScript.Element)
                return true;
        }

        return false;
    }
    /// <summary>
    /// Returns the first entry whose "Value" references the element, or null if no entry does.
    /// </summary>
    private Component GetItem(Component globalCompo, Element element)
    {
        foreach (Component item in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(globalCompo, "Values"), true, null))
        {
            ObjectProp prop = PropGetter.GetObject(item, "Value");
            if (RefPlug.GetReferencedElement(prop) == element)
                return item;
        }

        return null;
    }
}
