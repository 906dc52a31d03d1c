/*
 * Defines the Career Assignment Objective Set element type. A user-created element starts with an
 * Objectives component, and building is handed to the root component builder. On export, the
 * components write into both the tuning and a SimData handler loaded from the assignment template.
 * The SimData stream is then queued as a resource beside the AspirationAssignment tuning.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.ObjectiveSets.General;

namespace StandardContent.Aspirations.ObjectiveSets
{
    public class CareerAssignmentObjectiveSet : TuningPlug
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Career Assignment Objective Set";
        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements get no default components; unlike ObjectiveSet, a user-created
            // one gets only Objectives and no Reward.
            if (isGenerated)
                return;

            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetObjectives>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            // The assignment template is the one difference from the other set types' export;
            // ObjectiveSetObjectives chooses its SimData write by parent type to match it.
            SimDataHandler sim = new SimDataHandler("SimData/ObjectiveSetAssignment.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // The group is the FNV24 hash of tuning.InstanceType, and the instance reuses
            // tuning.InstanceKey.
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "AspirationAssignment",
                InstanceType = "aspiration",
                Module = "aspirations.aspiration_tuning"
            };
        }
    }
}
