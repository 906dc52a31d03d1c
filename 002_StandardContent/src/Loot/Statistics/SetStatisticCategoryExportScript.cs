/*
 * Shared export logic for the category-based statistic actions. It adds a "statistics" entry to
 * the loot list, picks the Variant that the owning action supplies, and writes the "Category"
 * property as "statistic_category". Subclasses call base.Run before adding their own fields.
 */
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Scripts.StandardMethods;
using LootAction = Constructor.Tuning.TunableTuple;

namespace StandardContent.Loot.Statistics
{
    public class SetStatisticCategoryExportScript : LootActionExportScript
    {
        public string Variant { get; set; }

        /// <summary>
        /// Creates the entry in two layers: an outer variant set to "statistics", and inside it the
        /// action tuple for Variant. If Variant was never assigned, the inner selection gets null.
        /// </summary>
        protected override LootAction GetActionTunable(TunableList listTunable)
        {
            TunableVariant statisticsType = listTunable.Add<TunableVariant>();
            statisticsType.Variant = "statistics";
            return statisticsType.SetVariant<LootAction>("statistics", Variant);
        }

        protected override void Run(LootAction actionTunable)
        {
            actionTunable.Set<TunableEnum>("statistic_category", PropertyMethods.GetObjectProp(Compo, "Category", true));
        }
    }
}
