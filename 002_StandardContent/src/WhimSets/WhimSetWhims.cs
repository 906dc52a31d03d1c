/*
 * Component for both whim set kinds that exports the whims a set can offer, each a reference to a
 * situation goal. Its Values list holds one Value item per whim. On export the component hands the
 * tuning to each item, which appends a new tuple to the whims list and sets that tuple's goal
 * field to the referenced value.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.Objectives;
using System.Collections.Generic;


namespace StandardContent.WhimSets
{
    [AcceptedByElement(typeof(WhimSet))]
    [AcceptedByElement(typeof(WhimSetObjectiveless))]
    public class WhimSetWhims : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Whims";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                ((IHasProps)component).ExportCollectionCompos("Values", script.Tuning);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Batch adding draws from the SituationGoal preset directory, the same one each item's
            // reference is tied to.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions() { BatchAddPresetDirectories = new List<string>() { "SituationGoal" } }));
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public Value() { }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    TunableTuple tuple = script.Tuning.Get<TunableList>("whims").Add<TunableTuple>();
                    // Each whim gets its own tuple, so goal is a field of that entry rather than a
                    // direct list item as in WhimSetObjectives.
                    tuple.Set<TunableBasic>("goal", PropGetter.GetObject(script.Compo, "Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                return RefPlug.GenerateLabel(PropGetter.GetObject(component, "Value"));
            }

            protected override void OnSetup(PropSchema schema)
            {
                // Unlike the Objective reference in WhimSetObjectives, no element type is passed;
                // the reference is tied to the SituationGoal preset directory and defaults to the
                // input reference type.
                schema.Add(new RefSchemaItemCreator("Value")
                    {
                        PresetDirs = { "SituationGoal" },
                        DefaultType = RefTypes.Input,
                        ShouldAutoBuild = true
                    }
                );
            }

            public override bool AllowMultiple { get; } = true;
        }
    }
}
