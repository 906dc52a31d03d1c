/*
 * Creating a statistic by hand gives it min and max value components. At export those components
 * write to both the tuning and a SimData stream, which is then queued as a resource of its own.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Statistics.General;

namespace StandardContent.Statistics
{
    /// <summary>
    /// Statistic tuning element, exported together with a SimData resource that its min and max
    /// value components fill.
    /// </summary>
    public class Statistic : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Statistic";
        public override List<string> PresetDirs { get; } = new List<string>() { "Statistic" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated statistics skip the default bounds components.
            if (isGenerated)
                return;

            // A user-created statistic starts with both bounds, so its SimData holds real values.
            element.CreateUserCompo(CompoPlugReg.Get<StatisticMinValue>());
            element.CreateUserCompo(CompoPlugReg.Get<StatisticMaxValue>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Each export opens its own SimData handler from SimData/Statistic.data.
            SimDataHandler sim = new SimDataHandler("SimData/Statistic.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // The stream is queued only after the components ran, so it holds their values. It
            // goes under type 0x545AC67A with the tuning's instance key and the FNV24 hash of the
            // instance type.
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "Statistic",
                InstanceType = "statistic",
                Module = "statistics.statistic"
            };
        }
    }
}
