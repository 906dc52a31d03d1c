/*
 * Declares the base for situation type components, all grouped under a single "Types" label. Each
 * subclass names the tuning class and module it exports as. SimpleSituation builds a list of
 * phases, each with an end-point duration and a list of job/role pairs. OnExport turns these into
 * "_phases" entries, each holding a "job_list". OnBuild runs a static job handler on every job in
 * every phase and, when the owning element carries a SocialEventConfig component, attaches four
 * extra components to the job element.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using StandardContent.Situations.Jobs;
using StandardContent.Situations.Jobs.General;
using StandardContent.Situations.RoleStates;
using Constructor;
using Constructor.Attributes;
using System.IO;
using Constructor.Elements;
using StandardContent.Situations.Base.SocialEvents;

namespace StandardContent.Situations.Base.Types {
    public abstract class SituationType : StandardCompoPlug {

        protected SituationType() { }

        public override string GroupLabel { get; } = "■ Types (Only One Allowed)";

        /// <summary>
        /// Tuning class and module names that each concrete type must supply.
        /// </summary>
        public abstract string TunableClass { get; }
        public abstract string TunableModule { get; }
    }


    [AcceptedByElement(typeof(Situation))]
    public class SimpleSituation : SituationType, IExportableTuningCompo {

        /// <summary>
        /// Static, so one handler configuration serves every SimpleSituation and every JobValue
        /// row, both for schema setup and for labels.
        /// </summary>
        public static SituationJobRefHandler JobRefHandler { get; } = new SituationJobRefHandler();

        public void OnExport(ExportScriptParams args, object parameter) {
            // Phases are exported in list order, one tuple per phase component.
            var phases = args.Tun.Get<TunableList>("_phases");
            foreach (var phaseCompo in args.Compo.GetComposInCollection("Phases", true)) {
                var phase = phases.Add<TunableTuple>();
                // The phase's "Duration" property is exported as "duration".
                phase.Set<TunableBasic>("duration", phaseCompo.GetObject("Duration", true));
                foreach (var job in phaseCompo.GetComposInCollection("Jobs", true)) {
                    // Each job component in the phase adds a new tuple to that phase's "job_list".
                    var jobList = phase.Get<TunableList>("job_list").Add<TunableTuple>();
                    jobList.Set<TunableBasic>("job", job.GetObject("Value", true));
                    jobList.Set<TunableBasic>("role", job.GetObject("Role", true));
                }
            }
        }
        #region Component

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "Defines a situation where there are a set of jobs and roles (for example: host, guest) for Sims to be assigned to."
        );
        public override string Label { get; } = "Standard Situation";
        public override string TunableClass { get; } = "SituationSimple";
        public override string TunableModule { get; } = "situations.situation_simple";
        protected override void OnSetup(PropSchema schema) {
            schema.Add("Phases", ListPlug.Create(typeof(Value), new ListPlugBuildOptions() { Label = "Phases", ShouldAutoBuild = true }));
        }

        protected override void OnBuild(Component compo, object parameter) {
            foreach (var phase in compo.GetComposInCollection("Phases", true)) {
                foreach (var job in phase.GetComposInCollection("Jobs", true)) {
                    JobRefHandler.OnBuild(job, (prop, element) => {
                        // The check is made per job but looks at the job's parent element, so the
                        // result is the same for all jobs under one element. When it finds the
                        // config, the scoring, leave-for-work, ignore-work and elevated-importance
                        // components are attached to the job element.
                        if (HasSocialEventConfig(job)) {
                            element.GetUnownedCompo<SituationJobGoalScoring>(true);
                            element.GetUnownedCompo<ConfirmLeaveForWork>(true);
                            element.GetUnownedCompo<NPCsShouldIgnoreWork>(true);
                            element.GetUnownedCompo<ElevatedImportance>(true);
                        }
                    });

                    // Each job's role element is generated after its job handler has run.
                    job.GenerateElement("Role");
                }
            }
        }
        #endregion

        /// <summary>
        /// One phase row in the "Phases" list.
        /// </summary>
        public class Value : ListValueComponentPlug {

            #region Component

            protected override string GenerateLabel(Component component) {
                // The row label is the phase's end point as text, e.g. "120".
                return component.GetValueAsString("Duration", true);
            }

            protected override void OnSetup(PropSchema schema) {
                // By the help text, end points count down: phases at 120 and then 0 run until 120
                // is left and then to the end.
                schema.Add("Duration", new IntegarPlug() {
                    Label = "End Point",
                    Minimum = 0,
                    Increment = 60,
                    DefaultValue = 0,
                    HelpInfo = HelpInfo.CreateSimple("The phase will end once there's this amount of time left in the event. The last phase should always have a value of 0.")
                });
                // Job rows are JobValue components, built automatically.
                schema.Add("Jobs", ListPlug.Create(typeof(JobValue), typeof(SituationJob), new ListPlugBuildOptions() { ShouldAutoBuild = true }));
            }

            public class JobValue : ListValueComponentPlug {

                protected override string GenerateLabel(Component component) {
                    // Labels come from the shared handler, so they match the job reference it sets
                    // up.
                    return JobRefHandler.GenerateLabel(component);
                }

                protected override void OnSetup(PropSchema schema) {
                    schema.Add(JobRefHandler.OnSetupSchema());
                    schema.Add(new RefSchemaItemCreator("Role", typeof(RoleState)) {
                        DefaultType = RefTypes.Input,
                        DefaultInput = "99710 <<< Generic Role",
                    });
                }
            }
        }
        #endregion
        /// <summary>
        /// True only when the component's parent element has a SocialEventConfig component; with
        /// none found it returns false.
        /// </summary>
        internal static bool HasSocialEventConfig(Component component) {
            var social = component.GetParentElement().GetFirstCompo(CompoPlugReg.Get<SocialEventConfig>(), true);
            if (social != null) {
                return true;
            }
            return false;
        }
    }
}
