/*
 * A trait component holding a list of buffs tied to proximity, each entry with a reason and test
 * condition sets. At build time each entry's buff reference is resolved through the shared
 * handler, and the referenced buff element receives a reason component and a copy of the entry's
 * condition sets. At export the list is written as references under "buffs_proximity".
 */
using Constructor;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using Constructor.Attributes;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Buffs.SpecialCases;

namespace StandardContent.Traits.General
{
    [AcceptedByElement(typeof(Trait))]
    public class ProximityBuffs : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Proximity Buffs";

        protected override void OnBuild(Component compo, object parameter)
        {
            // The callback captures childCompo, so each referenced buff gets the reason and
            // conditions of its own list entry, not the last one.
            foreach (Component childCompo in compo.GetComposInCollection("Values"))
            {
                RefHandler.OnBuild(childCompo, (refProp, refElement) =>
                {
                    // The entry's reason text is set as a generated value on the buff's reason
                    // component.
                    refElement.GetUnownedCompo(true, CompoPlugReg.Get<ProximityAddReason>()).SetGenValue("Value", childCompo.GetValueAsString("Reason"));

                    // CloneFrom copies the entry's condition sets into the buff's detection tests
                    // collection.
                    refElement.GetUnownedCompo(true, CompoPlugReg.Get<ProximityDetectionTests>()).GetCollection("Values").CloneFrom(childCompo.GetCollection("TestConditionSets"));
                });
            }
        }
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.RefListExport("buffs_proximity", "Values");
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(StandardContent.Buffs.Buff), new ListPlugBuildOptions() { ShouldAutoBuild = true }));
        }

        /// <summary>
        /// Shared by every list entry for schema setup, labels and building; emotion options are
        /// included.
        /// </summary>
        public static BuffRefHandler RefHandler { get; } = new BuffRefHandler()
        {
            IncludeOptions = BuffRefHandlerFlags.IncludeEmotion
        };

        public class Value : ListValueComponentPlug
        {
            protected override string GenerateLabel(Component component)
            {
                // Uses the base label when the handler returns null.
                return RefHandler.GenerateLabel(component) ?? base.GenerateLabel(component);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(RefHandler.OnSetupSchema());

                schema.Add("Reason", new TextPlug("Reason"));

                // The sets are alternatives: the effect applies when any single set has all of its
                // conditions pass.
                schema.Add("TestConditionSets", TestConditionSet.CreateListPlug("At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass."));
            }
        }
    }
}
