/*
 * Plugs used by the build and export tests. TestElementPlug sets the priorities its components
 * build at and exports each element as buff tuning whose components also fill a SimData resource.
 * LowPlug logs every build run to a static list, and on export it writes its Name, the Name's
 * string key and a Python generator. HighPlug and GeneratedPlug inherit all of this and change
 * only the label, and HighPlug can also generate a component during the build.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Tests.Scripts
{
    /// <summary>
    /// A test element type: builds its components and exports as a buff with a Buff SimData.
    /// </summary>
    public class TestElementPlug : TuningPlug
    {
        public TestElementPlug()
        {
            // High builds at priority 5 and Generated at 10. LowPlug is not listed, and the build
            // test sees it run last, at 0.
            AcceptedComponentPlugs.Add(new AcceptedCompoPlug(CompoPlugReg.Get<HighPlug>(), 5));
            AcceptedComponentPlugs.Add(new AcceptedCompoPlug(CompoPlugReg.Get<GeneratedPlug>(), 10));
        }

        public override string GroupLabel => "Test";
        public override string Label => "Test";
        public override List<string> PresetDirs => new List<string>();

        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element) => element.Invoke();

        protected override void Export(Element element, TuningHeader tuning)
        {
            // The template is opened from a path relative to the working directory, which is where
            // the export test copies it.
            var simData = new SimDataHandler("SimData/Buff.data");
            element.ExportComponents(tuning, simData);
            // Queued as type 0x545AC67A, with the tuning's instance key and FNV24 of "buff" as the
            // group; the export test looks the resource up under that key.
            ExportManager.Current.QueueTGIResource(simData.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
            => new TuningTypeInfo { Class = "Buff", InstanceType = "buff", Module = "buffs.buff" };
    }

    /// <summary>
    /// Logs its builds; exports its Name text into the tuning and the SimData, with a Python part.
    /// </summary>
    public class LowPlug : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// The list is static and shared by every subclass, so tests clear it before a build whose
        /// entries they count.
        /// </summary>
        public static List<string> Log { get; } = new List<string>();

        public override string Label => "Low";

        /// <summary>
        /// Label is virtual, so High and Generated log their own labels through this same script.
        /// </summary>
        public override BuildScript GetBuildScript(Component compo, object parameter) => new RelayBuildScript(s => Log.Add(Label));

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("buff_name", args.Compo.GetObject("Name"));
            // Writes 0 when the Name has no string key.
            args.SimDataHandler.Write(164, STBLManager.I.GetKey(args.Compo.GetObject("Name")) ?? 0);
            PythonScriptManager.Current.AddGenerator(TestScript.I);
        }

        protected override void OnSetup(PropSchema schema) => schema.Add("Name", new TextPlug("Name"));
    }

    /// <summary>
    /// When Generate is set, generates a component and the Name of the Low component.
    /// </summary>
    public class HighPlug : LowPlug
    {
        public static bool Generate { get; set; }

        public override string Label => "High";

        public override BuildScript GetBuildScript(Component compo, object parameter) => new RelayBuildScript(s =>
        {
            Log.Add(Label);
            // With Generate off the script only logs, so a rebuild stops asking for the generated
            // component.
            if (!Generate) return;
            // Asks the element for a generated GeneratedPlug component, which the build test sees
            // run next, at priority 10.
            s.GetElement().GetUnownedCompo<GeneratedPlug>();
            // Sets a generated value, not a user value, on the Name of the element's first Low
            // component.
            s.GetElement().GetFirstCompo(CompoPlugReg.Get<LowPlug>()).SetGenValue("Name", "Generated name");
        });
    }

    public class GeneratedPlug : LowPlug
    {
        public override string Label => "Generated";
    }

    public class TestScript : PythonScriptGenerator
    {
        public static TestScript I { get; } = new TestScript();

        public override void Cleanup()
        {
        }

        /// <summary>
        /// The Python text the export test expects in the script file; its import line comes from
        /// GetHeaders.
        /// </summary>
        public override string GetContent() => "@inject_to(Hat, 'wear')\ndef hat_wear(original, self):\n    original(self)\n";

        public override HashSet<string> GetHeaders() => new HashSet<string> { "from hats import Hat" };
    }
}
