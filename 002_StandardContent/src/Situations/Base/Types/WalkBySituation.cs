/*
 * Configures a walk-by situation type exported as the WalkbyAmbientSituation tuning class. The
 * schema holds a job reference under the "Job" key, because the handler's PropId is set to it, and
 * a "Role" reference that defaults to a typed-in input. OnBuild gives the job element an
 * auto-invite range of exactly one and an IsWalkByJob component, then generates the role element.
 * OnExport writes fixed flavor settings and five weather tags, then fills "walker_job" from the
 * two references.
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
using Constructor.Elements;
using StandardContent.Shared.Utilities;
using StandardContent.Situations.Jobs.General;
using StandardContent.Situations.RoleStates;

namespace StandardContent.Situations.Base.Types {
    [AcceptedByElement(typeof(Situation))]
    public class WalkBySituation : SituationType, IExportableTuningCompo {

        #region Component

        /// <summary>
        /// PropId is changed from the handler's default to "Job", so export must read "Job" rather
        /// than "Value".
        /// </summary>
        public SituationJobRefHandler RefHandler { get; } = new SituationJobRefHandler() {
            ShowInfo = false,
            ShowAutoInvite = false,
            ShowCost = false,
            ShowSimCount = false,
            PropId = "Job",
            PropLabel = "Job",
        };

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "Defines a situation where a Sim walks from one end of the world to another."
        );

        public override string Label { get; } = "Walkby Situation";

        public override string TunableClass { get; } = "WalkbyAmbientSituation";

        public override string TunableModule { get; } = "situations.ambient.walkby_ambient_situation";

        protected override void OnBuild(Component compo, object parameter) {
            RefHandler.OnBuild(compo, (prop, element) => {
                // Both bounds set to 1, so exactly one Sim is auto-invited.
                var child = element.GetUnownedCompo<SituationJobAutoInvite>(true);
                child.SetGenValue("LowerBound", 1);
                child.SetGenValue("UpperBound", 1);

                // Marks the built job element as a walk-by job.
                var reportChild = element.GetUnownedCompo<IsWalkByJob>(true);

            });
            // Built after the job handler, as in the other situation types.
            compo.GenerateElement("Role");
        }

        public void OnExport(ExportScriptParams args, object parameter) {
            // The flavor affordance, the start chance of 1 and the cooldown of 20 are constant
            // values, written the same way for every walk-by situation.
            args.Tun.Get<TunableList>("flavor_affordances").Add<TunableBasic>("13782");
            args.Tun.Set<TunableBasic>("flavor_chance_to_start", "1");
            args.Tun.Set<TunableBasic>("flavor_cooldown", "20");

            var tags = args.Tun.Get<TunableList>("tags");
            // Five weather tags are always added, covering three rain levels and two snow levels.
            tags.Add<TunableEnum>("Situation_Weather_Rain_Light");
            tags.Add<TunableEnum>("Situation_Weather_Rain_Heavy");
            tags.Add<TunableEnum>("Situation_Weather_Rain_Storm");
            tags.Add<TunableEnum>("Situation_Weather_Snow_Heavy");
            tags.Add<TunableEnum>("Situation_Weather_Snow_Storm");

            var job = args.Tun.Get<TunableTuple>("walker_job");
            // A constant interaction-state ID, with the job and the walk-by state taken from the
            // user's "Job" and "Role" references.
            job.Set<TunableBasic>("flavor_interaction_state", "74594");
            job.Set<TunableBasic>("situation_job", args.Compo.GetObject("Job", true));
            job.Set<TunableBasic>("walkby_state", args.Compo.GetObject("Role", true));
        }
        #endregion

        protected override void OnSetup(PropSchema schema) {
            schema.Add(RefHandler.OnSetupSchema());
            // Defaults to a typed-in role reference, which users can replace.
            schema.Add(new RefSchemaItemCreator("Role", typeof(RoleState)) {
                DefaultType = RefTypes.Input,
                DefaultInput = "24224 <<< Leave Immediately",
            });
        }
    }
}
