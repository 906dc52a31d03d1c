/*
 * Defines the Career Objective Set element type. A user-created element starts with an Objectives
 * and a Reward component. On export, the components fill the tuning and a SimData handler built
 * from the career template. That stream is then queued under the tuning's instance key. The tuning
 * class is AspirationCareer.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.ObjectiveSets.General;

namespace StandardContent.Aspirations.ObjectiveSets
{
    public class CareerObjectiveSetElement : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Career Objective Set";
        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements skip the default components, so only sets made by the user start
            // with Objectives and Reward.
            if (isGenerated)
                return;

            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetObjectives>());
            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetReward>());
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // This template differs from ObjectiveSet's, which is why ObjectiveSetObjectives
            // passes 112 instead of 128 when writing its reference list for this parent.
            SimDataHandler sim = new SimDataHandler("SimData/ObjectiveSetCareer.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // The instance reuses tuning.InstanceKey, and the group is the FNV24 hash of
            // tuning.InstanceType.
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "AspirationCareer",
                InstanceType = "aspiration",
                Module = "aspirations.aspiration_tuning"
            };
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);
    }
}
