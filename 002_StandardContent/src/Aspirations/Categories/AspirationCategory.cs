/*
 * Tuning element plug for aspiration categories. A user-created element starts with the info
 * component, and building runs the root component builder. Export loads a SimData template, lets
 * the element's components write both the tuning and that SimData, then queues the filled stream
 * as a resource keyed by the tuning's instance.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.Categories
{
    /// <summary>
    /// Aspiration category; its info component writes the name and icon into its SimData.
    /// </summary>
    public class AspirationCategory : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Aspiration Category";
        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements get no default component; only elements the user creates start
            // with the info component.
            if (isGenerated)
                return;

            element.CreateUserCompo(CompoPlugReg.Get<AspirationCategoryInfo>());
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            SimDataHandler sim = new SimDataHandler("SimData/AspirationCategory.data");
            ExportManager.ExportComponents(element, tuning, sim);
            // The resource group is the 24-bit FNV hash of the instance type, here
            // "aspiration_category".
            ExportManager.Current.QueueTGIResource(sim.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // Fixed for every element of this kind; InstanceType also feeds the group hash in
            // Export.
            return new TuningTypeInfo()
            {
                Class = "AspirationCategory",
                InstanceType = "aspiration_category",
                Module = "aspirations.aspiration_tuning"
            };
        }
    }
}
