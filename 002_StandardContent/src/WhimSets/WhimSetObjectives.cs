/*
 * Component for whim sets with objectives that exports a list of Objective references. Its Values
 * list holds one Value item per reference. On export the component passes the tuning to each item,
 * and each item appends its reference's export strings to the objectives list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;
using Constructor.PropertyNodes.Plugs.Lists;
using StandardContent.Aspirations.Objectives;

namespace StandardContent.WhimSets
{
    [AcceptedByElement(typeof(WhimSet))]
    public class WhimSetObjectives : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Objectives";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                ((IHasProps)component).ExportCollectionCompos("Values", script.Tuning);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The list uses Value as its item component, is also given Objective as a type, and
            // has auto-build on, as does each item's reference.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Objective), new ListPlugBuildOptions() { ShouldAutoBuild = true }));
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public Value() { }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // Adds every string RefPlug.GetExportStrings returns for the reference as a
                    // plain list entry; WhimSetWhims, by contrast, wraps each reference in its own
                    // tuple.
                    script.Tuning.Get<TunableList>("objectives").AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value")));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // The list shows each item under the label of the element it references.
                return RefPlug.GenerateLabel(PropGetter.GetObject(component, "Value"));
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Objective))
                    {
                        ShouldAutoBuild = true
                    }
                );
            }

            public override bool AllowMultiple { get; } = true;
        }
    }
}
