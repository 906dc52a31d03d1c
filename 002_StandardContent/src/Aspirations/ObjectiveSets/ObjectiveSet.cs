/*
 * Defines the general Objective Set element: a group of objectives that earns a reward, tuned as
 * class Aspiration. A user-created element starts with Objectives and Reward components. Building
 * is handed to the root component builder. On export, the components fill both the tuning and a
 * SimData handler loaded from the ObjectiveSet template, and that stream is queued under the
 * tuning's instance key.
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
    public class ObjectiveSet : TuningPlug
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateComplex(
            "Defines a set of objectives that will earn a Sim a reward (for example, a trait) for completing. Objective sets can only be completed once per Sim, and only apply to the active household.",
            "ObjectiveSets", "More About Objective Sets");

        public override string GroupLabel { get; } = "2: Intermediate";
        public override string Label { get; } = "Objective Set";
        /// <summary>
        /// Unlike the career and assignment set types, this one lists an ObjectiveSet preset
        /// directory.
        /// </summary>
        public override List<string> PresetDirs { get; } = new List<string>() { "ObjectiveSet" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements get no default components; only user-created ones start with
            // Objectives and Reward.
            if (isGenerated)
                return;

            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetObjectives>());
            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveSetReward>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            // This template is why ObjectiveSetObjectives passes 128, not 112, to
            // WriteReferenceList when the parent is an ObjectiveSet.
            SimDataHandler sim = new SimDataHandler("SimData/ObjectiveSet.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // The instance reuses tuning.InstanceKey, and the group is the FNV24 hash of
            // tuning.InstanceType.
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "Aspiration",
                InstanceType = "aspiration",
                Module = "aspirations.aspiration_tuning"
            };
        }
    }
}
