/*
 * Holds adventure moments as an inline element that is built and exported from outside. Build runs
 * the root component builder, while the overridden OnBuild does nothing. ExportMoments exports the
 * element's components into a given tunable list and passes the chance card data along as the
 * parameter.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using System.Collections.Generic;
using StandardContent.Interactions.AdventureMoments;

namespace StandardContent.Interactions.AdventureMoments
{
    public class AdventureMomentSet : ElementPlug
    {
        public override List<string> PresetDirs { get; }

        /// <summary>
        /// This is the public counterpart of the empty OnBuild, so the caller decides when the
        /// components are built.
        /// </summary>
        public void Build(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }

        /// <summary>
        /// Each component's export script receives info as its parameter. ChanceCard's own script
        /// ignores it and appends one entry per card to valueListTunable.
        /// </summary>
        public void ExportMoments(Element element, TunableList valueListTunable, ChanceCard.ChanceCardBaseData info)
        {
            ExportManager.ExportComponents(element, valueListTunable, parameters: info);
        }

        /// <summary>
        /// Creation seeds nothing, so a new set starts with no cards.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
            
        }

        protected override void OnBuild(Element element)
        {
           
        }

        public override string GroupLabel { get; } = "Inline Elements";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string Label { get; } = "Adventure Moment Set";
    }
}
