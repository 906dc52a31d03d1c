/*
 * Models a standard situation as an ordered list of phases, each holding a list of jobs with
 * roles. Export walks down this tree by passing a tunable through each level's export parameter.
 * The situation hands the "_phases" list to each phase, each phase adds its own tuple and hands
 * that tuple to its jobs, and each job adds an entry to the tuple's "job_list". Building walks the
 * same levels and ends by building each job's referenced job and role elements. A job counts as
 * user-facing when its situation also holds a SocialEventConfig, and then the built job gets extra
 * components.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Situations;
using StandardContent.Situations.General;
using StandardContent.Situations.SocialEvents;
using StandardContent.SituationJobs;
using StandardContent.SituationJobs.General;
using StandardContent.Utilities;

namespace StandardContent.Situations.Types
{
    [AcceptedByElement(typeof(Situation))]
    public class SimpleSituation : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        public override string Label { get; } = "Standard Situation";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a situation where there are a set of jobs and roles (for example: host, guest) for Sims to be assigned to.");

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript((script) =>
            {
                // Runs the build script of every phase in "Phases", and each of those builds that
                // phase's jobs.
                PropertyMethods.BuildCollectionCompos(component, "Phases", null);
            });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Only the nested Value plug is offered for this list, so every entry under "Phases"
            // is a phase.
            schema
                .Add(new ListItemCreator("Phases")
                {
                    Plugs = new CompoPlug[] { CompoPlugReg.Get<Value>() },
                    Label = "Phases"
                });
        }
        
        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Passes the _phases list to every phase export. Each phase adds its own tuple to it.
                var phasesPart = Tuning.Get<TunableList>("_phases");
                // The list goes in as the parameter argument, which Value.GetExportScript later
                // casts back to TunableList.
                PropertyMethods.ExportCollectionCompos(Compo, "Phases", null, null, phasesPart);
            }
        }

        public class Value : ListValueComponentPlug, IBuildableCompo, IExportableTuningCompo
        {
            protected override string GenerateLabel(Component component)
            {
                // A phase is labelled by its end point, so a phase with End Point 120 shows as
                // "120" in the list.
                return PropertyValueMethods.GetStringValue(component, "Duration", true);
            }

            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript((script) =>
                {
                    PropertyMethods.BuildCollectionCompos(component, "Jobs", null);
                });
            }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                // The parameter must be the phases list from the situation's export, and any other
                // type makes the cast throw. The tuple is added when the script is created, before
                // Run, so phases appear in the order their scripts are created.
                return new ValueExportScript
                {
                    TupleTunable = ((TunableList)parameter).Add<TunableTuple>()
                };
            }

            protected override void SetupSchema(PropSchema schema)
            {
                // Example with three phases set to 240, 120 and 0: the first ends when 240
                // remains, the second ends when 120 remains, and the last runs to the end. Values
                // step by 60 and cannot go below 0.
                schema.Add("Duration", new IntegarPlug
                {
                    Label = "End Point",
                    Minimum = 0,
                    Increment = 60,
                    DefaultValue = 0,
                    HelpInfo = HelpInfo.CreateSimple("The phase will end once there's this amount of time left in the event. The last phase should always have a value of 0.")
                });

                // Jobs entries are JobValue plugs whose references point at SituationJob elements.
                schema.Add(new ListItemCreator("Jobs", typeof(JobValue), typeof(SituationJob)));
            }

            /// <summary>
            /// Writes into the phase tuple that GetExportScript sets from the export parameter. That
            /// tuple must be set before Run is called.
            /// </summary>
            public class ValueExportScript : ExportScript
            {
                public TunableTuple TupleTunable { get; set; }

                protected override void Run()
                {
                    TupleTunable.Set<TunableBasic>("duration", PropertyMethods.GetObjectProp(Compo, "Duration", true));
                    // Hands the same phase tuple to each job's export, so all jobs land in this
                    // phase's "job_list".
                    PropertyMethods.ExportCollectionCompos(Compo, "Jobs", Tuning, null, TupleTunable);
                }
            }

            public class JobValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
            {
                public SituationJobRefHandler RefHandler { get; } = new SituationJobRefHandler();

                protected override string GenerateLabel(Component component)
                {
                    // Job entries take their label from the referenced job, through the handler.
                    return RefHandler.GenerateLabel(component);
                }

                public BuildScript GetBuildScript(Component component, object parameter)
                {
                    return new RelayBuildScript((script) =>
                    {
                        RefHandler.HelpBuildScript(script, (prop, element) =>
                        {
                            // The check runs at build time, so adding or removing
                            // SocialEventConfig later affects only jobs built afterwards.
                            if (IsUserFacing(component))
                            {
                                element.GenerateCompo(true, CompoPlugReg.Get<SituationJobGoalScoring>());
                                element.GenerateCompo(true, CompoPlugReg.Get<ConfirmLeaveForWork>());
                                element.GenerateCompo(true, CompoPlugReg.Get<NPCsShouldIgnoreWork>());
                                element.GenerateCompo(true, CompoPlugReg.Get<ElevatedImportance>());
                            }
                        }, null);

                        // The role reference is built after the job, whether or not the job is
                        // user-facing.
                        ElementMethods.GenerateElement(component, "Role", null);
                    });
                }

                public ExportScript GetExportScript(Component component, object parameter)
                {
                    return new RelayExportScript((script) =>
                    {
                        // The parameter is the phase tuple passed down by ValueExportScript, and
                        // each job adds one new entry to its "job_list".
                        var tuple = ((TunableTuple)parameter)
                            .Get<TunableList>("job_list")
                            .Add<TunableTuple>();

                        // Reads the property named "Value" and the "Role" reference and writes
                        // them as the entry's job and role fields.
                        tuple.Set<TunableBasic>("job", PropertyMethods.GetObjectProp(component, nameof(Value), true));
                        tuple.Set<TunableBasic>("role", PropertyMethods.GetObjectProp(component, "Role", true));
                    });
                }

                protected override void SetupSchema(PropSchema schema)
                {
                    schema.Add(RefHandler.GetSchemaItem());
                    // New entries default to a native reference with a fixed default input, so
                    // each job starts with a role before the user sets one.
                    schema.Add(new RefSchemaItemCreator("Role", typeof(RoleStates.RoleState))
                    {
                        DefaultType = RefTypes.Native,
                        DefaultInput = "99710 <<< Generic Role"
                    });
                }

                private bool IsUserFacing(Component component)
                {
                    // Looks up the nearest Element above the component and checks it for a
                    // SocialEventConfig; if there is none, the result is false.
                    return GeneralCompoGetter.GetFirst(
                               component.GetNearestAncestor<Element>(false),
                               true,
                               CompoPlugReg.Get<SocialEventConfig>())
                           != null;
                }
            }
        }
    }
}
