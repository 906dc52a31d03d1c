/*
 * Holds the fixed loot ids for each social outcome and writes them into an outcome's loot_list.
 * Each public Add method picks one outcome's id list and the matching boolean property id. AddLoot
 * then appends, in order: an extra loot id when IsIntroduction is set, the fixed ids, and every
 * user-defined Loot compo whose flag for that outcome is checked.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SocialInteractions.Templates.Bases
{
    /// <summary>
    /// Represents loot to be added to a social's outcome.
    /// </summary>
    public class SocialLootData
    {
        #region Properties
        public IEnumerable<int> FailureBoredom { get; set; }

        public IEnumerable<int> FailureExtreme { get; set; }

        public IEnumerable<int> FailureSomewhat { get; set; }

        public IEnumerable<int> SuccessExtreme { get; set; }

        public IEnumerable<int> SuccessSomewhat { get; set; }
        #endregion

        #region Methods
        public void AddBoredomLoot(Component compo, TunableTuple outcomeTunable)
        {
            this.AddLoot(compo, outcomeTunable, this.FailureBoredom, "BoredomFailure");
        }

        public void AddFailureExtremeLoot(Component compo, TunableTuple outcomeTunable)
        {
            this.AddLoot(compo, outcomeTunable, this.FailureExtreme, "ExtremeFailure");
        }

        public void AddFailureSomewhatLoot(Component compo, TunableTuple outcomeTunable)
        {
            this.AddLoot(compo, outcomeTunable, this.FailureSomewhat, "SomewhatFailure");
        }

        public void AddSuccessExtremeLoot(Component compo, TunableTuple outcomeTunable)
        {
            this.AddLoot(compo, outcomeTunable, this.SuccessExtreme, "ExtremeSuccess");
        }

        public void AddSuccessSomewhatLoot(Component compo, TunableTuple outcomeTunable)
        {
            this.AddLoot(compo, outcomeTunable, this.SuccessSomewhat, "SomewhatSuccess");
        }

        /// <summary>
        /// lootList must be non-null, because it is enumerated without a check. Example: with
        /// IsIntroduction on, SuccessExtreme holding 5 and 7, and one Loot entry with
        /// ExtremeSuccess checked, loot_list receives 11029, 5, 7 and then that entry's reference.
        /// Duplicates are not filtered out.
        /// </summary>
        private void AddLoot(
          Component compo,
          TunableTuple outcomeTunable,
          IEnumerable<int> lootList,
          string propId)
        {
            TunableList lootListTunable = outcomeTunable.Get<TunableList>("loot_list");
            if (compo.GetBoolValue("IsIntroduction"))
                lootListTunable.Add("11029");
            foreach (int lootId in lootList)
                lootListTunable.Add(lootId.ToString());
            this.AddUserDefinedLoot(compo, lootListTunable, propId);
        }

        /// <summary>
        /// Reads the Value reference of each Loot entry, the property that SocialLootValue
        /// declares; entries whose flag is unchecked are skipped.
        /// </summary>
        private void AddUserDefinedLoot(
          Component compo,
          TunableList lootListTunable,
          string boolPropertyId)
        {
            foreach (Component lootCompo in compo.GetCollectionProp("Loot").GetAll())
            {
                if (lootCompo.GetBoolValue(boolPropertyId))
                    lootListTunable.Add(lootCompo.GetReferenceString("Value"));
            }
        }
        #endregion
    }
}
