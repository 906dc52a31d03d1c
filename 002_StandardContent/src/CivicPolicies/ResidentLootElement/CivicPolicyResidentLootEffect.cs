/*
 * Defines a resident loot effect for civic policy loot elements, and more than one may be attached
 * to the same element. Each effect holds two auto-built lists of Loot references. Export writes
 * the reference export strings of the EnactLoot list to enact_loot and those of the RepealLoot
 * list to repeal_loot.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Shared.ListValues;

namespace StandardContent.CivicPolicies.ResidentLootElement
{
    [AcceptedByElement(typeof(CivicPolicyResidentLootElement))]
    public class CivicPolicyResidentLootEffect : StandardCompoPlug, IExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "Effects";
        public override string Label { get; } = "Civic Policy Resident Loot Effect";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Each collection maps to its own tuning list, and the two are filled independently of
            // each other.
            args.Tun.ListReferenceExportStrings("enact_loot", PropGetter.GetCollection(args.Compo, "EnactLoot"));
            args.Tun.ListReferenceExportStrings("repeal_loot", PropGetter.GetCollection(args.Compo, "RepealLoot"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("EnactLoot", ListPlug.Create(typeof(LootValue), typeof(Loot), new ListPlugBuildOptions
            {
                ShouldAutoBuild = true
            }));
            schema.Add("RepealLoot", ListPlug.Create(typeof(LootValue), typeof(Loot), new ListPlugBuildOptions
            {
                ShouldAutoBuild = true
            }));
        }
    }
}
