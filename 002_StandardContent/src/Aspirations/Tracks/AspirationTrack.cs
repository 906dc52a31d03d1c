/*
 * Tuning element plug for aspiration tracks. A user-created track starts with the info and
 * objective set components, and building runs the root component builder. Export loads the track
 * SimData template, passes it with the tuning to every component's export, and queues the filled
 * stream under the tuning's instance key.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations.Tracks.General;

namespace StandardContent.Aspirations.Tracks
{
    /// <summary>
    /// Aspiration track: up to four objective sets (one per level) and a completion reward, with a
    /// SimData resource that those components fill.
    /// </summary>
    public class AspirationTrack : TuningPlug
    {
        public override string GroupLabel { get; } = "2: Intermediate";
        public override string Label { get; } = "Aspiration Track";
        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated tracks return here and start with no components.
            if (isGenerated)
                return;

            // A new user track gets both components, info first, then the objective sets.
            element.CreateUserCompo(CompoPlugReg.Get<AspirationInfo>());
            element.CreateUserCompo(CompoPlugReg.Get<AspirationObjectiveSets>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            SimDataHandler sim = new SimDataHandler("SimData/AspirationTrack.data");
            // Runs before the queue call, so the stream holds everything the components wrote.
            ExportManager.ExportComponents(element, tuning, sim);
            // Group is the FNV-24 hash of "aspiration_track".
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        /// <summary>
        /// Shares its module with AspirationCategory; only the class and instance type differ.
        /// </summary>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "AspirationTrack",
                InstanceType = "aspiration_track",
                Module = "aspirations.aspiration_tuning"
            };
        }
    }
}
