/*
 * Defines the civic policy element type, which exports as a snippet of class StreetCivicPolicy
 * from the civic_policies.street_civic_policy module. Building runs the root component builder,
 * and export passes the element's components to the export manager without writing any extra
 * resource of its own.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;

namespace StandardContent.CivicPolicies
{
    public class CivicPolicy : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string Label { get; } = "Civic Policy (not fully implemented yet)";
        public override List<string> PresetDirs { get; } = new List<string>() { "CivicPolicy" };

        /// <summary>
        /// Creation sets nothing up, so every component comes from later editing or build steps.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {

        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }
        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        /// <summary>
        /// These strings are written into the tuning header and name the class, instance type and
        /// module of the exported snippet.
        /// </summary>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "StreetCivicPolicy",
                InstanceType = "snippet",
                Module = "civic_policies.street_civic_policy",
            };
        }

    }
}
