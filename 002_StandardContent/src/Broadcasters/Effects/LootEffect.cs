/*
 * Defines a broadcaster effect that holds a list of loot references and a set of test conditions,
 * and writes the loot into tuning on export. GetExportScript hands back a BaseExportScript. That
 * script's GetActionTunable adds one "loot" variant to the list it is given, and its Run exports
 * each entry of the "Values" collection with that tuple. Each Value's script casts its parameter
 * to a TunableTuple and appends its loot's export strings to that tuple's "loot_list", so it needs
 * a tuple holding that list, such as the one Run passes along.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.TestConditions;

namespace StandardContent.Broadcasters.Effects
{
    /// <summary>
    /// Registered once for Broadcaster elements, at the default priority.
    /// </summary>
    [AcceptedByElement(typeof(Broadcaster), 0)]
    public class LootEffect : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// Both arguments are ignored, and each call returns a new script.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected class BaseExportScript : BroadcasterEffectExportScript
        {
            protected override void Run(TunableTuple actionTunable) {
                // The action tuple goes in as the parameter for each entry's export, and each
                // entry adds its strings to the tuple's "loot_list".
                PropertyMethods.ExportCollectionCompos(Compo, "Values", Tuning, null, actionTunable);
            }

            protected override TunableTuple GetActionTunable(TunableList listTunable) {
                // Every LootEffect on a broadcaster adds its own "loot" variant to the list, so
                // the loot from separate effects stays in separate entries.
                return listTunable.AddVariant<TunableTuple>("loot");
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Loot), new ListPlugBuildOptions { ShouldAutoBuild = true }));
            // The condition sets work as an OR across sets and an AND within a set, as the help
            // text says.
            schema.Add(TestConditionListUtil.CreateSchemaItem<StandardContent.TestConditions.TestConditionSetReference>("TestConditionSets", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.", true));
        }

        public override Constructor.HelpPages.HelpInfo CompoHelp { get; } = Constructor.HelpPages.HelpInfo.CreateSimple("The specified loot will be run on the target Sim.");
        /// <summary>
        /// True, so one broadcaster can carry more than one Loot effect, and each one exports its
        /// own "loot" variant.
        /// </summary>
        public override bool AllowMultiple { get; } = true;
        public override string Label { get; } = "Loot";
        public override string Notice { get; } = "Note: For broadcaster effects (including test conditions), the \"Actor\" is the participant receiving the broadcaster and the \"TargetSim\" is the one receiving it. This is the way the game is programmed.";
        public override string GroupLabel { get; } = "Effects";

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                // The relay script runs the lambda, which writes into the tuple passed in as
                // parameter rather than into anything the script owns.
                return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script => {
                    ((TunableTuple) parameter).Get<TunableList>("loot_list").AddRange(component.GetObject("Value", true).GetExportStrings());
                });
            }
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot)) { ShouldAutoBuild = true});
            }
        }
    }
}
