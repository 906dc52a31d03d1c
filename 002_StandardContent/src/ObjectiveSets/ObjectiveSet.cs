/*
 * Declares the objective set element, which is exported as aspiration tuning plus a SimData
 * resource. A new element that the user creates starts with the objectives and reward components.
 * On export, a SimData handler loaded from the objective set template is filled by the components
 * and then queued as a separate resource under the tuning's instance key.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using StandardContent.Utilities;
using Constructor.Elements;
using Constructor.GeneralUtilities;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.LabelReferences;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Resources.Mapping;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Loot;
using StandardContent.ObjectiveSets.General;
using StandardContent.ScreenSlams;
using Tuning = Constructor.Tuning.Tuning;

namespace StandardContent.ObjectiveSets
{
    public class ObjectiveSet : TuningPlug, IBuildableElement
    {
        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements get no default components. Only elements that the user creates
            // get the two that almost every set needs.
            if (isGenerated) return;
            element.UserCreate(CompoPlugReg.Get<ObjectiveSetObjectives>());
            element.UserCreate(CompoPlugReg.Get<ObjectiveSetReward>());
        }
        
        void IBuildableElement.Build(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, Tuning tuning)
        {
            var dataHandler = new SimDataHandler("SimData/ObjectiveSet.data");

            // Components write into both the tuning and dataHandler here. This must finish before
            // the stream is queued below, or the resource would miss their fields.
            ExportManager.ExportComponents(element, tuning, dataHandler);
            // The group part of the resource key is the 24-bit FNV hash of the tuning instance
            // type, and the instance is the same key as the tuning.
            ExportManager.Current.QueueTGIResource(dataHandler.Stream, 1415235194U, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        public override HelpInfo HelpInfo => HelpInfo.CreateComplex(
            description:
                "Defines a set of objectives that will earn a Sim a reward (for example, a trait) for completing. Objective sets can only be completed once per Sim, and only apply to the active household.",
            helpLinkType: "ObjectiveSets",
            helpLinkLabel: "More About Objective Sets");

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // The element is written as an Aspiration instance of the aspiration_tuning module,
            // not as a separate tuning class.
            return new TuningTypeInfo
            {
                Module = "aspirations.aspiration_tuning",
                InstanceType = "aspiration",
                Class = "Aspiration"
            };
        }

        public override string GroupLabel => "2: Intermediate";
        public override string Label => "Objective Set";

        public override List<string> PresetDirs { get; } = new() { "ObjectiveSet" };
    }
}
