/*
 * Base for components that give content a set of whims. The editor collects goal values, a reason
 * and a whim set reference. Building generates a new whim set element from these, and export
 * writes the goals and enables the referenced whim set. Subclasses supply only the cooldown and
 * priority, where -1 means that part is left out.
 */
using System.Collections.Generic;
using StandardContent.WhimSets;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;

namespace StandardContent.Shared
{
    public abstract class WhimsCompoBase : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label => "Whims";
        public abstract int CooldownTimer { get; }
        public abstract int Priority { get; }

        protected override void OnBuild(Component compo, object parameter)
        {
            // Runs the callback on the element generated for the WhimSet reference and attaches
            // components to it.
            NewRefType.GenerateElement(compo.GetObject("WhimSet"), whimSet =>
            {
                if (Priority != -1)
                    whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimSetGeneralPriority>(), Priority);

                if (CooldownTimer != -1)
                    whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimSetCooldown>(), CooldownTimer);

                whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimReason>(), compo.GetObject("WhimReason"));
                // The whims list is handed over by passing the Values collection to the whim set's
                // WhimSetWhims component.
                whimSet.GetCompoUsingCollection(true, CompoPlugReg.Get<WhimSetWhims>(), compo.GetCollection("Values"));
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            var whims = args.Tun.Get<TunableList>("whims");
            // Each entry in Values adds one tuple whose "goal" is that entry's Value object. An
            // empty list leaves "whims" with no entries.
            foreach (var whim in args.Compo.GetComposInCollection("Values"))
                whims.Add<TunableTuple>(null).Set<TunableBasic>("goal", whim.GetObject("Value"));

            args.Tun.SetVariant<TunableBasic>("whim_set", args.Compo.GetObject("WhimSet"), "enabled");
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Goals
            schema.Add("Values", ListPlug.Create(typeof(WhimSetWhims.Value), new ListPlugBuildOptions { BatchAddPresetDirectories = new List<string> { "SituationGoal" } }));

            // Misc
            schema.Add("WhimReason", new TextPlug("Whim Reason") { DefaultValue = "(From Modded Content)" });

            // Reference
            schema.Add(new RefSchemaItemCreator("WhimSet", typeof(WhimSetObjectiveless))
            {
                Mode = RefSchemaItemCreator.TypeMode.Automatic,
                Label = "Whim Set"
            });
        }
    }
}
