/*
 * Defines the element type for social mixer interactions. Its tuning is exported as class
 * SocialMixerInteraction of instance type interaction. Building goes through RootComponentBuilder,
 * and export hands the element's components to ExportManager, so every tuning value comes from
 * attached components.
 */
namespace StandardContent.Interactions.Social
{
    using Constructor.Elements;
    using Constructor.HelpPages;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using System.Collections.Generic;

    public class SocialInteraction : TuningPlug
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("SocialInteractions");

        public override string GroupLabel { get; } = "2: Intermediate";

        public override string Label { get; } = "Social Interaction";

        /// <summary>
        /// New elements take their presets from the MixerInteraction directory.
        /// </summary>
        public override List<string> PresetDirs { get; } = new List<string>
        {
            "MixerInteraction"
        };

        /// <summary>
        /// Creation does no setup, so a new element starts out with only what OnBuild and its
        /// presets add.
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

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // The Class and Module strings must name the same script class that the exported
            // tuning will load as.
            return new TuningTypeInfo
            {
                Class = "SocialMixerInteraction",
                InstanceType = "interaction",
                Module = "interactions.social.social_mixer_interaction"
            };
        }
    }
}
