/*
 * Adds a default-replacement component to SuperInteraction elements. It draws its presets from the
 * SocialInteraction directory instead of the base default.
 */
namespace StandardContent.Interactions.Social
{
    using Constructor.Attributes;
    using Constructor.Components.SpecialComponents;
    using StandardContent.Interactions.Super;

    [AcceptedByElement(typeof(SuperInteraction), 1)]
    public class SocialInteractionDefaultReplacement : DefaultReplacementCompoPlugBase
    {
        public override string PresetDirectory { get; } = "SocialInteraction";
    }
}
