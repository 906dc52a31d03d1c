/*
 * Configures a situation type with exactly one job and one role, exported as the
 * SingleJobSituation tuning class. OnSetup adds the job reference from the shared handler and a
 * "Role" reference. OnBuild attaches an auto-invite component to the built job element and
 * generates the role element. OnExport marks the situation as unavailable in the creation UI and
 * writes the job and role into the "job" tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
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
using StandardContent.Situations.Base.SocialEvents;
using Constructor;
using Constructor.Elements;

namespace StandardContent.Situations.Base.Types {
    [AcceptedByElement(typeof(Situation))]
    public class SingleJobSituation : SituationType, IExportableTuningCompo {

        #region Component

        /// <summary>
        /// Hides the info, auto-invite, cost and sim-count options and shows replace and
        /// career-event options. PropId is left unset here, and export reads the job from "Value".
        /// </summary>
        public SituationJobRefHandler RefHandler { get; } = new SituationJobRefHandler() {
            ShowInfo     = false,
            ShowAutoInvite = false,
            ShowCost = false,
            ShowSimCount = false,
            ShowReplace = true,
            ShowCareerEvent = true,
        };

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "Defines a basic situation with a single job and role, typically used for venues."
        );

        public override string Label { get; } = "Single Job Situation";
       
        public override string TunableClass { get; } = "SingleJobSituation";
        
        public override string TunableModule { get; } = "situations.complex.single_job_situation";

        protected override void OnBuild(Component compo, object parameter) {
            // For the job element the handler builds, an auto-invite component is attached with
            // both bounds set to 1, so the range is exactly one.
            RefHandler.OnBuild(compo, (prop, element) => {
                var child = element.GetUnownedCompo<SituationJobAutoInvite>(true);
                child.SetGenValue("LowerBound", 1);
                child.SetGenValue("UpperBound", 1);
            });
            // The role reference is built only after the job handler has run.
            compo.GenerateElement("Role");
        }

        public void OnExport(ExportScriptParams args, object parameter) {
            // The situation is written as not offered in the creation UI.
            args.Tun.Set<TunableEnum>("creation_ui_option", "NOT_AVAILABLE");

            var job = args.Tun.Get<TunableTuple>("job");
            job.Set<TunableBasic>("role_state", args.Compo.GetObject("Role", true));
            // "Value" must match the property key that the handler's schema item uses;
            // WalkBySituation sets PropId to "Job" and reads "Job" instead.
            job.Set<TunableBasic>("situation_job", args.Compo.GetObject("Value", true));
        }
        #endregion

        protected override void OnSetup(PropSchema schema) {
            schema.Add(RefHandler.OnSetupSchema());
            // Defaults to a typed-in reference string rather than a selected element.
            schema.Add(new RefSchemaItemCreator("Role", typeof(RoleState)) {
                DefaultType = RefTypes.Input,
                DefaultInput = "99710 <<< Generic Role",
            });
        }
    }
}
