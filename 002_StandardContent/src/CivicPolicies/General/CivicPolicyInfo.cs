/*
 * Holds a civic policy's name, description, icon, resident loot effects and vote statistic, and
 * exports them into the civic policy tuning. On build, the vote statistic element is generated and
 * its maximum value is preset to 99. On export, the display fields go through the optional display
 * mixin, and the loot reference is appended to civic_policy_effects. Both vote ranges are fixed at
 * 1 to 3, and the statistic becomes the vote count statistic.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.CivicPolicies.ResidentLootElement;
using StandardContent.Statistics;
using StandardContent.Statistics.General;

namespace StandardContent.CivicPolicies.General
{
    [AcceptedByElement(typeof(CivicPolicy))]
    public class CivicPolicyInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Civic Policy Info";

        protected override void OnBuild(Component compo, object parameter)
        {
            // The Statistic reference generates its element, and the callback sets MaxValue on
            // that element's StatisticMaxValue component to 99 as a generated value.
            NewRefType.GenerateElement(PropGetter.GetObject(compo, "Statistic"), (element, prop) =>
            {
                PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StatisticMaxValue>()), "MaxValue", 99);
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Selecting the optional_display_mixin variant and then fetching its tuple places the
            // display fields inside that branch.
            var displayData = args.Tun.Set<TunableVariant>("_display_data", "optional_display_mixin").Get<TunableTuple>("optional_display_mixin");
            displayData.Set<TunableVariant>("instance_display_description", "enabled_display_description").Set<TunableBasic>("enabled_display_description", PropGetter.GetObject(args.Compo, "Description"));
            displayData.Set<TunableVariant>("instance_display_icon", "enabled_display_icon").Set<TunableBasic>("enabled_display_icon", PropGetter.GetObject(args.Compo, "Icon"));
            displayData.Set<TunableVariant>("instance_display_name", "enabled_display_name").Set<TunableBasic>("enabled_display_name", PropGetter.GetObject(args.Compo, "Name"));
            // The tooltip has no schema property and is always exported as disabled.
            displayData.Set<TunableVariant>("instance_display_tooltip", "disabled");

            // GetSingleExportString reduces the ResidentLootEffects reference to one export
            // string, which is added as one list entry.
            args.Tun.Get<TunableList>("civic_policy_effects").Add<TunableBasic>(RefPlug.GetSingleExportString(PropGetter.GetObject(args.Compo, "ResidentLootEffects")));

            // The daily and initial vote ranges are fixed at 1 to 3 and have no schema property.
            var dailyVoteRange = args.Tun.Get<TunableTuple>("daily_vote_random_range");
            dailyVoteRange.Set<TunableBasic>("lower_bound", "1");
            dailyVoteRange.Set<TunableBasic>("upper_bound", "3");
            
            var initialVoteRange = args.Tun.Get<TunableTuple>("initial_vote_random_range");
            initialVoteRange.Set<TunableBasic>("lower_bound", "1");
            initialVoteRange.Set<TunableBasic>("upper_bound", "3");

            // The vote count uses the same Statistic reference whose element OnBuild generates.
            args.Tun.Set<TunableBasic>("vote_count_statistic", PropGetter.GetObject(args.Compo, "Statistic"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Description", new TextPlug("Description"));
            schema.Add("Icon", new ImagePlug
            {
                Label = "Icon"
            });
            // This reference is auto-built, while Statistic is generated in OnBuild instead.
            schema.Add(new RefSchemaItemCreator("ResidentLootEffects", typeof(CivicPolicyResidentLootElement))
            {
                Label = "Resident Loot Effects",
                Mode = RefSchemaItemCreator.TypeMode.Automatic,
                ShouldAutoBuild = true
            });
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Statistic))
            {
                Label = "Vote Statistic",
                Mode = RefSchemaItemCreator.TypeMode.Automatic
            });
        }
    }
}
