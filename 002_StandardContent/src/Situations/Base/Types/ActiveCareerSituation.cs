/*
 * Marks a situation as an active career situation. As a SituationType, it switches the tuning
 * class to CareerEventSituation and links a user job, a career and a role state. OnSetup declares
 * the Job, Career and Role references. OnBuild generates the Job element and seeds it with sim
 * filter, outfit, ignore-work, tag and career tooltip components. OnExport tags the situation,
 * configures the travel dialog, and writes the role and job into user_job.
 */
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Utilities;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Elements;
using StandardContent.Careers.Base;
using StandardContent.Situations.Jobs;
using StandardContent.Situations.Jobs.General;
using StandardContent.Situations.Jobs.SpecialCases;
using StandardContent.Situations.RoleStates;

namespace StandardContent.Situations.Base.Types
{
    [AcceptedByElement(typeof(Situation),0)]
    public class ActiveCareerSituation : SituationType,
        IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string Label { get; } = "Active Career Situation";
        public override string TunableClass { get; } = "CareerEventSituation";
        public override string TunableModule { get; } = @"careers.career_event_situation";
        
        /// <summary>
        /// Unlike SocialEventConfig, this gets travel_request_behavior without choosing a variant
        /// on it. It then enables its dialog, with the icon taken from the participant variant and
        /// fixed text and title strings.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            var t = args.Tun;
            var c = args.Compo;

            t.Get<TunableList>(@"tags").Add<TunableEnum>("Situation_ActiveCareer");
            
            var travelRequest = t.Get<TunableTuple>("travel_request_behavior");
            {
                var dialog = travelRequest.Set<TunableVariant>("dialog", "enabled")
                    .Get<TunableTuple>("enabled");
                {
                    dialog.Set<TunableVariant>("icon", "enabled")
                        .Set<TunableVariant>("enabled", "participant");

                    dialog.Set<TunableVariant>("text", "single")
                        .Set<TunableBasic>("single", "0xA19B9708");
                    

                        dialog.Set<TunableVariant>("title", "enabled")
                            .Set<TunableBasic>("enabled", @"0x3EC9A8F6");
                }
            }
            
            // user_job takes the Role and Job properties as the component holds them, using the
            // ids declared in OnSetup.
            var job = t.Get<TunableTuple>(@"user_job");
            {
                job.Set(@"role_state", PropGetter.GetObject(c, @"Role"));
                job.Set(@"situation_job", PropGetter.GetObject(c, @"Job"));
            }
        }

        /// <summary>
        /// GenerateElement is given the Job property and a callback that receives the generated job
        /// element. Every component created below is added to that job element, not to this
        /// component.
        /// </summary>
        protected override void OnBuild(Component compo, object parameter)
        {
            NewRefType.GenerateElement(
                PropGetter.GetObject(compo, @"Job"),
                (elem) =>
                {
                    // The sim filter component is fetched with false where the others pass true,
                    // and its input is set as generated input, not user input.
                    InputRefType.SetGeneratedInput(
                            PropGetter.GetObject(CompoCreatorUtil.GetUnownedCompo(elem, false,
                                CompoPlugReg.Get<SituationJobSimFilter>())),
                            "15940");

                    // The job's outfit is set to GoToWork with ElevatedPriority turned on.
                    var bodyOutfit = CompoCreatorUtil.GetUnownedCompo(
                        elem, true, CompoPlugReg.Get<SituationJobOutfit>());
                    
                    PropGetter.SetGenValue(bodyOutfit, "Value", "GoToWork");
                    PropGetter.SetGenValue(bodyOutfit, "ElevatedPriority", true);

                    // Only the presence of NPCsShouldIgnoreWork on the job matters here; the
                    // returned component is discarded.
                    var _ = CompoCreatorUtil.GetUnownedCompo(
                        elem, true, CompoPlugReg.Get<NPCsShouldIgnoreWork>());

                    // Inside the job's SituationJobTags Values collection, GetOwnedCompo gets the
                    // entry tied to this component's Job property object. That entry's Value is
                    // set to Role_Career.
                    PropGetter.SetGenValue(
                        CompoCreatorUtil.GetOwnedCompo(
                            PropGetter.GetCollection(
                                CompoCreatorUtil.GetUnownedCompo(
                                    elem, true, 
                                    CompoPlugReg.Get<SituationJobTags>()),
                                "Values"),
                            PropGetter.GetObject(compo, "Job")),
                        "Value",
                        "Role_Career"
                    );
                    
                    // The job's tooltip component takes this component's Career reference object
                    // as its Career property.
                    PropGetter.SetGenValue(
                        CompoCreatorUtil.GetUnownedCompo(
                            elem, true, CompoPlugReg.Get<SituationJobCareerTooltip>()),
                        "Career", 
                        PropGetter.GetObject(compo, "Career"));
                }
            );
        }

        protected override void OnSetup(Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema)
        {
            // Job uses the reference defaults. OnBuild generates an element from this property.
            schema.Add(new RefSchemaItemCreator("Job", typeof(SituationJob)));
            
            // Career only selects existing elements (NoNewElements) and defaults to input. It
            // feeds the job's tooltip in OnBuild and is not read by OnExport.
            schema.Add(new RefSchemaItemCreator(@"Career", typeof(Career))
            {   
                Label = "Career (used for tooltip)",
                
                Mode = RefSchemaItemCreator.TypeMode.NoNewElements,
                DefaultType = RefTypes.Input
            });
            
            // Role defaults to an input value and auto-builds. OnExport writes it as role_state.
            schema.Add(new RefSchemaItemCreator(@"Role", typeof(RoleState))
            {
                DefaultType = RefTypes.Input,
                DefaultInput = @"99710 <<< Generic Role",
                ShouldAutoBuild = true
            });
        }

    }
}
