/*
 * Defines a University loot action that exports an organization_membership_loot variant and adds
 * no schema items or fields of its own.
 */
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Tuning;

namespace StandardContent.Actions.Loot.University
{
    public class JoinOrganizationLoot : LootCompoPlugBase
    {
        protected override TunableTuple GetActionTunable(Constructor.Scripts.ExportScriptParams args, TunableList listTunable)
        {
            return listTunable.AddVariant<TunableTuple>("organization_membership_loot");
        }

        /// <summary>
        /// Left empty, so the variant carries only what the base class writes.
        /// </summary>
        protected override void OnLootExport(TunableTuple actionTunable)
        {
        }

        protected override void OnLootSetup(PropSchema schema)
        {
        }

        public override string GroupLabel { get; } = "University";
        public override string Label { get; } = "Join Organization";
    }
}
