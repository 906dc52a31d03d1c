/*
 * Defines the situation goal element: when a user creates one, it attaches an info component named
 * after the element, and building hands off to the root component builder. Export writes every
 * component first and then adds a default completion audio sting only if nothing set one. The
 * tuning class and module come from the goal-type component attached to the element. When no
 * export is running or no type component is attached, the object-interaction defaults are used
 * instead. Several type components raise an export error, but the first one found is still used.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Projects;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using StandardContent.SituationGoals.General;
using StandardContent.SituationGoals.Types;

namespace StandardContent.SituationGoals
{
    public class SituationGoal : TuningPlug, IBuildableElement
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("SituationGoals");

        public override string GroupLabel { get; } = "Subordinate Types";

        public override string Label { get; } = "Situation Goal";

        public override List<string> PresetDirs { get; } = new List<string> { "SituationGoal" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements return early, so only user-created goals get the info component
            // and its name.
            if (isGenerated)
            {
                return;
            }

            element.UserCreate(CompoPlugReg.Get<SituationGoalInfo>(), null).GetObjectProp("Name").Value = element.Label;
        }

        void IBuildableElement.Build(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, Tuning tuning)
        {
            ExportManager.ExportComponents(element, tuning);

            // This check comes after the components export, so a sting set by any component is
            // kept and the default only fills the gap.
            if (!tuning.IsTunableSet("audio_sting_on_complete"))
            {
                tuning.Set<TunableBasic>("audio_sting_on_complete", "39b2aa4a:00000000:ed52c39bcc2a7111");
            }
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            var defaultTypeInfo = new TuningTypeInfo
            {
                Class = "SituationGoalObjectInteraction",
                InstanceType = "situation_goal",
                Module = "situations.situation_goal_object_interaction"
            };

            // With no export in progress there is no error list to report to, so the defaults are
            // returned without looking at components.
            if (ExportManager.Current == null)
            {
                return defaultTypeInfo;
            }

            var goalTypes = element.GetAllWherePlugImplements<SituationGoalType>(true).ToList();
            var goalType = goalTypes.FirstOrDefault();

            // The error is only recorded and the method continues with the first type found, so
            // export goes on despite the duplicate.
            if (goalTypes.Count() > 1)
            {
                ExportManager.Current.ErrorMessages.Add($"Situation Goal {element.Label} has multiple type components when only one is allowed.");
            }

            if (goalType == null)
            {
                return defaultTypeInfo;
            }

            var plug = (SituationGoalType)goalType.Plug;

            // InstanceType keeps its default; only Class and Module are replaced. For example, a
            // MultipleSimsInEmotionGoal yields SituationGoalMultipleSimsInMood in
            // situations.situation_goal_multi_sim.
            defaultTypeInfo.Class = plug.TunableClass;
            defaultTypeInfo.Module = plug.TunableModule;

            return defaultTypeInfo;
        }
    }
}
