/*
 * Holds up to four objective references for ObjectiveSet, CareerObjectiveSetElement and
 * CareerAssignmentObjectiveSet. Export first lets each entry append its objective to the tuning's
 * objectives list. A reference list of at most four is then written into the parent's SimData.
 * Each entry hands building, labelling and schema setup to its ObjectiveRefHandler, so those three
 * steps stay consistent.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    [AcceptedByElement(typeof(CareerObjectiveSetElement))]
    [AcceptedByElement(typeof(CareerAssignmentObjectiveSet))]
    public class ObjectiveSetObjectives : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Objectives";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // Entries get both the tuning and the SimData handler, and they must run before
                // WriteReferenceList, which writes what this component collected.
                component.ExportCollectionCompos("Values", script.Tuning, script.SimDataHandler);
                // The plain ObjectiveSet loads a different SimData template than the career and
                // assignment sets, so its first argument is 128 and theirs is 112.
                if (component.GetParentElement().Plug == ElementPlugReg.Get<ObjectiveSet>())
                    script.SimDataHandler.WriteReferenceList(128, script.Compo, 4);
                else
                    script.SimDataHandler.WriteReferenceList(112, script.Compo, 4);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Limit 4 matches the count of 4 passed to WriteReferenceList, so the list can never
            // hold more objectives than the SimData write allows.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions()
            {
                Limit = 4,
                ShouldAutoBuild = true
            }));
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
            public override string Label { get; } = "Blank Objective";

            /// <summary>
            /// One handler per plug instance serves build, label and schema, so all three agree on
            /// the property that holds the reference.
            /// </summary>
            public ObjectiveRefHandler RefHandler { get; } = new ObjectiveRefHandler();

            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    RefHandler.OnBuild(script);
                });
            }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // Appends rather than replaces, so each entry adds its objective's export
                    // strings to the shared objectives list.
                    script.Tuning.Get<TunableList>("objectives")
                        .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true)));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // The list shows the referenced objective's label instead of the fixed "Blank
                // Objective" text.
                return RefHandler.GenerateLabel(component);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(RefHandler.OnSetupSchema());
            }
        }
    }
}
