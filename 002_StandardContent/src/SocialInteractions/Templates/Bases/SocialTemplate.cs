/*
 * Abstract base plug for social interaction templates. Its schema declares IsGlobal,
 * IsIntroduction, BalloonCategory and the Loot list, which the social build and export scripts
 * read back by these ids. GetBuildScript passes the subclass's ExtraPropsToBuild to a new
 * SocialBuildScript, and export is left to each subclass.
 */
using System;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Balloons;
using StandardContent.Loot;

namespace StandardContent.SocialInteractions.Templates.Bases
{
    /// <summary>
    /// Represents a social contact-initiated interaction template.
    /// </summary>
    public abstract class SocialTemplate : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        #region Properties
        public override string GroupLabel => "■ Outcomes (Only One Allowed)";

        /// <summary>
        /// Item type for the Loot list, passed together with Loot.Loot to the list creator in
        /// SetupSchema.
        /// </summary>
        public abstract Type LootType { get; }
        #endregion

        #region Methods
        public abstract ExportScript GetExportScript(Component component, object parameter = null);

        /// <summary>
        /// Must return a non-null sequence, because SocialBuildScript enumerates it without a
        /// check; each id names an element to generate.
        /// </summary>
        protected abstract IEnumerable<string> ExtraPropsToBuild { get; }

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            SocialBuildScript buildScript = new SocialBuildScript();
            buildScript.ExtraPropsToBuild = this.ExtraPropsToBuild;

            return buildScript;
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // IsGlobal defaults to true; SocialExportScript.AddToSnippet reads it to decide
            // whether the global snippet also gets this interaction.
            schema.Add(
                "IsGlobal",
                new BooleanPlug
                {
                    Label = "Global Interaction",
                    HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple(
                        "If checked, the interaction will be added to all Sims when the game is loaded. If unchecked, it will need to be added some other way, such as through a buff."),
                    DefaultValue = true,
                });

            // IsIntroduction is read during export to add the greeting category tag, switch the
            // met-status tests and prepend extra loot.
            schema.Add(
                "IsIntroduction",
                new BooleanPlug
                {
                    Label = "Is Introduction",
                    HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the interaction will (only) be available on Sims who haven't met.")
                });

            // SocialBuildScript generates this element and gives it the Balloons and
            // SpeechBalloons compos.
            schema.Add(
                new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory))
                {
                    Label = "Balloon Category",
                    DefaultType = RefTypes.CompoOrRegistryName
                });

            schema.Add(
                new Constructor.PropertyNodes.Plugs.Schemas.ListItemCreator("Loot", this.LootType, typeof(Loot.Loot)));
        }
        #endregion
    }
}
