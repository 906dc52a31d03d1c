/*
 * Adds assignment support to a CareerTrack element and exports it into the career track tuning.
 * The component exports the number of active assignments and then the items of its Assignments
 * list. Each item is an AssignmentValue that points at a CareerAssignmentObjectiveSet element.
 * When an item is built, it generates its referenced objective set element and marks that
 * element's objectives generator as expanded. When an item is exported, it appends one tuple to
 * the tuning's assignments list, so the tuples follow the list order.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Aspirations.ObjectiveSets.General;

namespace StandardContent.Careers.Tracks.General
{
    [AcceptedByElement(typeof(CareerTrack))]
    public class CareerTrackAssignments : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // The count is written as the string form of the stored double; the plug's Minimum
                // of 0 keeps it from going negative, and it defaults to 2.
                script.Tuning.Set<TunableBasic>("active_assignment_amount", script.Compo.GetValueAsString("NumberOfActiveAssignments"));
                // The list items export after the count, each through the
                // AssignmentValueExportScript its plug returns.
                script.ExportCollectionCompos("Assignments");
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("NumberOfActiveAssignments", new DoublePlug
            {
                Label = "Number of Active Assignments",
                DefaultValue = 2,
                Minimum = 0,
                HelpInfo = HelpInfo.CreateSimple("The number of assignments that will be assigned to the Sim each day.")
            });
            schema.Add("Assignments", ListPlug.Create(typeof(AssignmentValue), typeof(CareerAssignmentObjectiveSet), new ListPlugBuildOptions
            {
                ShouldAutoBuild = true
            }));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component will make this into a semi-active career, the kind introduced with City Living.");
        public override string Label { get; } = "Assignments";
        public override string Notice { get; } = "IMPORTANT: Because of how the game is programmed, career assignments don't work with unpaid careers (ex afterschool activities) as it will cause a LastException where the game attempts to divide by zero.";

        public class AssignmentValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new AssignmentValueExportScript();
            }

            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    // Generates the element held by the Value reference; the callback then marks
                    // that element's ObjectiveSetObjectives component as expanded in the
                    // generator.
                    script.Compo.GenerateElement("Value", (property, element) =>
                    {
                        element.GetUnownedCompo(false, CompoPlugReg.Get<ObjectiveSetObjectives>()).IsGeneratorExpanded = true;
                    });
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(CareerAssignmentObjectiveSet)));
                schema.Add("IsFirstAssignment", new BooleanPlug()
                {
                    Label = "Is First Assignment",
                    HelpInfo = HelpInfo.CreateSimple("If checked, the Sim has a chance of getting the assignment as soon as they start the career."),
                });
            }

            public override string Label { get; } = "AssignmentValue";
            
            public class AssignmentValueExportScript : ExportScript
            {
                protected override void Run()
                {
                    // Each exported item appends one new tuple to the assignments list and fills
                    // only that tuple.
                    var tun = Tuning.Get<TunableList>("assignments").Add<TunableTuple>();
                    tun.Set<TunableBasic>("career_assignment", Compo.GetObject("Value"));

                    // is_first_assignment is written only when the box is checked; for unchecked
                    // items the field is left unset.
                    if (Compo.GetValueAsBool("IsFirstAssignment"))
                    {
                        tun.Set<TunableBasic>("is_first_assignment", "True");
                    }
                }
            }
        }
    }
}
