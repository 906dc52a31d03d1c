/*
 * Abstract base for social interaction outcome components, listed under a group label saying only
 * one may be used. It defines the shared schema that SocialExportScript and SocialBuildScript
 * read, and supplies a SocialBuildScript for building referenced elements. The loot entry type,
 * extra props and export script are left to subclasses.
 */
using Constructor.HelpPages;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Elements;
using System;
using System.Collections.Generic;
using Constructor.Tuning;
using Constructor.Interfaces;
using StandardContent.Actions.Loot;
using StandardContent.Interactions.Balloons;

namespace StandardContent.Interactions.Social.Templates.Bases
{
    public abstract class SocialOutcome : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "■ Outcomes (Only One Allowed)";
        /// <summary>
        /// Entry type for the Loot list, used together with Loot when the list plug is created.
        /// </summary>
        public abstract Type LootType { get; }
        protected abstract IEnumerable<string> ExtraPropsToBuildDeprecated { get; }

        /// <summary>
        /// Passes the subclass's deprecated extra prop names through, so the build script generates
        /// them after the balloon category and the loot entries.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new SocialBuildScript()
            {
                ExtraPropsToBuild = this.ExtraPropsToBuildDeprecated
            };
        }

        protected override void OnSetup(PropSchema schema)
        {
            // IsGlobal defaults to checked; SocialExportScript.AddToSnippet reads it to decide
            // whether to also add the interaction to the global snippet.
            schema.Add("IsGlobal", new BooleanPlug()
            {
                Label = "Global Interaction",
                HelpInfo = HelpInfo.CreateSimple("If checked, the interaction will be added to all Sims when the game is loaded. If unchecked, it will need to be added some other way, such as through a buff."),
                DefaultValue = true
            });

            schema.Add("IsIntroduction", new BooleanPlug()
            {
                Label = "Is Introduction",
                HelpInfo = HelpInfo.CreateSimple("If checked, the interaction will (only) be available on Sims who haven't met.")
            });
            schema.Add(new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory))
            {
                Label = "Balloon Category",
                DefaultType = RefTypes.Input
            });
            schema.Add("Loot", ListPlug.Create(this.LootType, typeof(Loot)));
            // The schema minimum is 0, and a value of 0 means SocialExportScript adds no score
            // threshold.
            schema.Add("MinScore", new IntegarPlug()
            {
                Label = "Minimum Required Score",
                HelpInfo = HelpInfo.CreateSimple("In order for the interaction to be available, the Sim must meet a certain \"score\" requirements based on a variety of factors such as their emotion, social context and relationship with the target. 15 and 17 are common values."),
                Minimum = 0
            });
        }

        public abstract ExportScript GetExportScript(Component component, object parameter = null);
    }
}
