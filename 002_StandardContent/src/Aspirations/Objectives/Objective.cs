/*
 * Tuning element plug for objectives. A new user element gets the display text component, and
 * building runs the root component builder. On export the components fill the tuning and a SimData
 * stream loaded from the objective template, which is then queued with the tuning's instance key
 * and a group hashed from its instance type.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.Objectives.General;

namespace StandardContent.Aspirations.Objectives
{
    /// <summary>
    /// Objective tuning element; its components write the display text, satisfaction points and
    /// tooltip into its SimData.
    /// </summary>
    public class Objective : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Objective";
        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Skipped for generated elements, which get no default component here.
            if (isGenerated)
                return;

            element.CreateUserCompo(CompoPlugReg.Get<ObjectiveDisplayText>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Each tuning type reads its own template; this stream is what the components write
            // into.
            SimDataHandler sim = new SimDataHandler("SimData/Objective.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // Queued after ExportComponents, so the stream already holds the components' values;
            // the group is the FNV-24 hash of "objective".
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // The same three strings serve every objective element.
            return new TuningTypeInfo()
            {
                Class = "Objective",
                InstanceType = "objective",
                Module = "event_testing.objective_tuning"
            };
        }
    }
}
