/*
 * Base class for reward components on situation jobs; each subclass names a medal through MedalId.
 * Building delegates the reward reference setup to RewardRefHandler and then generates a Loot
 * element. Export appends a new tuple to the job's rewards list, sets its medal, and fills its
 * benefit tuple with the Loot and Reward properties. The schema ids registered in SetupSchema,
 * Reward (through the handler's PropertyId) and Loot, are the keys that export reads back.
 */
namespace StandardContent.SituationJobs.Rewards
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.Elements;
    using Constructor.HelpPages;
    using Constructor.NodeBases;
    using Constructor.Projects;
    using Constructor.PropertyNodes;
    using Constructor.PropertyNodes.Plugs.Points;
    using Constructor.PropertyNodes.Plugs.Quick;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardExportScripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;
    using StandardContent.Utilities;

    #endregion

    public abstract class SituationJobReward : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public override string GroupLabel { get; } = "Rewards";

        /// <summary>
        /// Each plug instance owns one handler that defines the Reward property. Its PropertyId
        /// must match the "Reward" key read in the export script.
        /// </summary>
        public RewardRefHandler RewardRefHandler { get; } = new RewardRefHandler()
        {
            PropertyId = "Reward",
            PropertyLabel = "Reward",
            DefaultReferenceType = Constructor.PropertyNodes.Plugs.References.RefTypes.Selection,
            IncludeRewardObject = true,
            IncludeNotification = false,
            IsHouseholdReward = false,
            IncludeInfo = false
        };

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                // The handler's build step runs before the Loot element is generated.
                RewardRefHandler.HelpBuildScript(script);
                script.Compo.GenerateElement("Loot");
            });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // Add() returns the new list entry, which the following lines fill. Each exported
                // reward component adds its own entry.
                var tuple = script.Tuning.Get<TunableList>("rewards").Add();
                tuple.Set("medal", MedalId);
                // Loot and Reward both go into the nested benefit tuple, not onto the entry
                // itself.
                var benefit = tuple.Get<TunableTuple>("benefit");
                benefit.Set("loot", script.Compo.GetObjectProp("Loot"));
                benefit.Set("reward", script.Compo.GetObjectProp("Reward"));
            });
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(RewardRefHandler.GetSchemaItem());
            schema.Add(new RefSchemaItemCreator("Loot", typeof(StandardContent.Loot.Loot)) { DefaultType = RefTypes.Selection });
        }
        /// <summary>
        /// Subclasses supply the medal value written into each rewards entry they export.
        /// </summary>
        public abstract string MedalId { get; }
    }
}
