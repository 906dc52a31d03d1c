/*
 * Defines the Buff element type: its editor label, group, help page, preset folder and the tuning
 * class it exports as. Export creates a SimData handler for the buff data file, forces the
 * tuning's visible flag to False, and hands the element's components both the tuning and that
 * handler. It then queues the filled SimData stream as its own resource. Build runs the root
 * component builders and then a global script that applies two-way buff conflicts.
 */
using Constructor;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.GlobalModifiers;
using StandardContent.Interactions.Shared;
using System.Collections.Generic;

namespace StandardContent.Buffs
{
    public class Buff : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("TraitCoreBuffs");
        public override string Label { get; } = "Buff";
        public override List<string> PresetDirs { get; } = new List<string>() { "Buff" };

        /// <summary>
        /// Nothing is set up on creation, whether or not the element is generated.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {

        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            SimDataHandler simDataHandler = new SimDataHandler("SimData/Buff.data");
            tuning.Set<TunableBasic>("visible", "False");
            ExportManager.ExportComponents(element, tuning, simDataHandler, null);
            // This must come after ExportComponents, because the stream only then holds what the
            // components wrote. The instance key is shared with the tuning, and the group is the
            // 24-bit FNV hash of the tuning's instance type.
            ExportManager.Current.QueueTGIResource(simDataHandler.Stream, 1415235194U, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        /// <summary>
        /// Buffs export no snippet.
        /// </summary>
        protected override void ExportSnippet(Element element)
        {
        }


        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "Buff",
                InstanceType = "buff",
                Module = "buffs.buff"
            };
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
            // Runs after the root builders, so the global modifiers see the components they
            // produced.
            new GlobalBuildScript() { Element = element }.Invoke();
        }

        /// <summary>
        /// Passes itself to the controller, which can read the Element it carries.
        /// </summary>
        public class GlobalBuildScript : BuildScript
        {
            public Element Element { get; set; }

            protected override void Run()
            {
                GlobalModifiersController.Run<TwoWayBuffConflicts>(this);
            }
        }
    }
}
