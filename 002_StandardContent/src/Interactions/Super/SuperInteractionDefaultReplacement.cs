using Constructor.Attributes;
using Constructor.Components.SpecialComponents;
using StandardContent.Interactions.Super;

namespace StandardContent.Interactions.Super
{
    /// <summary>
    /// Give a SuperInteraction element a default tuning replacement.
    /// </summary>
    [AcceptedByElement(typeof(SuperInteraction))]
    public class SuperInteractionDefaultReplacement : DefaultReplacementCompoPlugBase {
        /// <summary>
        /// Subdirectory to find the preset file.
        /// </summary>
        public override string PresetDirectory => "SuperInteraction";
    }
}
