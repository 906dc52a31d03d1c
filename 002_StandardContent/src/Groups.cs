/*
 * Holds static lookup tables for the content package: preset directory name lists for statistics
 * and tags, plus two views of the three interaction plug types. One view is a numeric-key map to
 * the types and the other an array of their registered element plugs.
 */
using Constructor.Elements;
using Constructor.Registry;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;
using System;
using System.Collections.Generic;

namespace StandardContent
{
    public static class PresetDirectoryGroups
    {
        public static List<string> Statistics { get; } = new List<string>() { "Statistic", "Commodity", "Need", "Skill" };
        public static List<string> Tags { get; } = new List<string>() { "SkillTag" };
    }

    public static class ElementPlugGroups
    {
        public static Dictionary<uint, Type> InteractionDictionary { get; } = new Dictionary<uint, Type>()
        {
            { 0, typeof(SocialInteraction) },
            { 1, typeof(ImmediateInteraction) },
            { 2, typeof(SuperInteraction) }
        };

        /// <summary>
        /// Filled once, on first access to this class, so the registry lookups run at that moment
        /// and later registrations are not reflected here; the order matches keys 0, 1 and 2 above.
        /// </summary>
        public static ElementPlug[] Interactions { get; } = new ElementPlug[] {
            ElementPlugReg.Get<SocialInteraction>(),
            ElementPlugReg.Get<ImmediateInteraction>(),
            ElementPlugReg.Get<SuperInteraction>() };
    }
}
