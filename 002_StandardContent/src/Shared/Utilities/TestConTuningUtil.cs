/*
 * Extension methods that append one test entry to a TunableList of tuning tests. Each method adds
 * a variant under a fixed test name, then fills its lists and fields with string values. Optional
 * parameters left null are not written at all, so those fields keep whatever the tuning layer
 * holds by default. Every call adds a new entry, so calling twice gives two separate tests in the
 * list.
 */
using System.Collections.Generic;
using Constructor;
using Constructor.Tuning;

namespace StandardContent.Shared.Utilities
{
    public static class TestConTuningUtil
    {
        #region Buff Tests

        /// <summary>
        /// Adds a "buff" test whose blacklist list receives every reference. The subject is written
        /// only when one is given.
        /// </summary>
        public static void TuneBuffBlacklistTest(this TunableList testList, IEnumerable<string> references, string subject = null)
        {
            var variant = testList.AddVariant<TunableTuple>("buff");
            variant.Get<TunableList>("blacklist").AddRange<TunableBasic>(references);
            if (subject != null)
                variant.Set<TunableBasic>("subject", subject);
        }

        /// <summary>
        /// Unlike the blacklist, the whitelist is a variant that must be switched to "enabled"
        /// before references can be added to its list.
        /// </summary>
        public static void TuneBuffWhitelistTest(this TunableList testList, IEnumerable<string> references, string subject = null)
        {
            var variant = testList.AddVariant<TunableTuple>("buff");
            var whitelist = variant.SetVariant<TunableList>("whitelist", "enabled");
            whitelist.AddRange<TunableBasic>(references);
            if (subject != null)
                variant.Set<TunableBasic>("subject", subject);
        }
        #endregion
        #region Job Tests

        /// <summary>
        /// Adds a "situation_job_test" entry whose situation_jobs list holds every given reference.
        /// </summary>
        public static void TuneSituationJobTest(this TunableList testList, IEnumerable<string> references)
        {
            var testParams = testList.AddVariant<TunableTuple>("situation_job_test");
            testParams.Get<TunableList>("situation_jobs").AddRange<TunableBasic>(references);
        }
        #endregion
        #region Interaction Tests

        /// <summary>
        /// The participant defaults to "Actor". Passing null omits the field. test_for_not_running
        /// is written as "True" only when requested, so a false value leaves the field unset.
        /// </summary>
        public static void TuneInteractionTest(this TunableList testList, IEnumerable<string> references, bool testForNotRunning = false, string participant = "Actor")
        {
            var testParams = testList.AddVariant<TunableTuple>("user_running_interaction");
            testParams.Get<TunableList>("affordances").AddRange<TunableBasic>(references);
            if (participant != null)
                testParams.Set<TunableBasic>("participant", participant);
            if (testForNotRunning)
                testParams.Set<TunableBasic>("test_for_not_running", "True");
        }
        #endregion
        #region Moods

        /// <summary>
        /// The mood id is written in decimal, for example 12345 becomes "12345". disallow is set
        /// only when true.
        /// </summary>
        public static void TuneMoodTest(this TunableList testList, ulong mood, bool disallow = false)
        {
            var testParams = testList.AddVariant<TunableTuple>("mood");
            if (disallow)
                testParams.Set<TunableBasic>("disallow", "True");
            testParams.Set<TunableBasic>("mood", mood.ToString());
        }

        #endregion
        #region Relationship

        /// <summary>
        /// Writes the relationships into prohibited_relationship_bits.match_all. Subject and target
        /// are stored as enum values, while the buff and trait tests store subject as a basic
        /// value.
        /// </summary>
        public static void TuneRelationshipProhibitedshipTest(this TunableList testList, string[] relationships, string subject = null, string targetSim = null)
        {
            var testParams = testList.AddVariant<TunableTuple>("relationship");
            testParams.Get<TunableTuple>("prohibited_relationship_bits").Get<TunableList>("match_all").AddRange<TunableBasic>(relationships);
            if (subject != null)
                testParams.Set<TunableEnum>("subject", subject);
            if (targetSim != null)
                testParams.Set<TunableEnum>("target_sim", targetSim);
        }

        /// <summary>
        /// Same layout as the prohibited test but uses required_relationship_bits and also writes
        /// num_relations, for example 2 becomes "2".
        /// </summary>
        public static void TuneRelationshipTest(this TunableList testList, string[] relationships, int numRelations, string subject = null, string targetSim = null)
        {
            var testParams = testList.AddVariant<TunableTuple>("relationship");
            testParams.Set<TunableBasic>("num_relations", numRelations.ToString());
            testParams.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").AddRange<TunableBasic>(relationships);
            if (subject != null)
                testParams.Set<TunableEnum>("subject", subject);
            if (targetSim != null)
                testParams.Set<TunableEnum>("target_sim", targetSim);
        }
        #endregion
        #region SimInfo

        public static void TuneSimInfoTest(this TunableList testList, IEnumerable<string> ages, string participant = null)
        {
            var testParams = testList.AddVariant<TunableTuple>("sim_info");
            // Ages go into a list that is only reachable after the variant is set to "specified".
            testParams.SetVariant<TunableList>("ages", "specified").AddRange<TunableEnum>(ages);
            // Species is also set to "specified", and exactly one entry is added with a null
            // value.
            testParams.SetVariant<TunableTuple>("species", "specified").Get<TunableList>("species").Add<TunableEnum>(null);
            if (participant != null)
                testParams.Set<TunableEnum>("who", participant);
        }
        #endregion
        #region Test Based Score

        /// <summary>
        /// comparison is written only when given. The threshold value is always written, for
        /// example -5 becomes "-5".
        /// </summary>
        public static void TuneTestBasedScore(this TunableList testList, ulong testBasedScoreId, int threshold, string comparison = null)
        {
            var testParams = testList.AddVariant<TunableTuple>("test_based_score_threshold");
            testParams.Set<TunableBasic>("test_based_score", testBasedScoreId.ToString());
            var thresholdParams = testParams.Get<TunableTuple>("threshold");
            if (comparison != null)
                thresholdParams.Set<TunableBasic>("comparison", comparison);
            thresholdParams.Set<TunableBasic>("value", threshold.ToString());
        }

        #endregion
        #region Test Sets

        public static void TuneTestSetRef(this TunableList testList, ulong reference)
        {
            // Adds the test set id directly as a basic variant value, with no tuple around it.
            testList.AddVariant<TunableBasic>("test_set_reference", reference.ToString());
        }
        #endregion
        #region Trait Tests

        /// <summary>
        /// Uses the plain blacklist_traits list under a "trait" test. The subject is written only
        /// when non-null.
        /// </summary>
        public static void TuneTraitBlacklistTest(this TunableList testList, IEnumerable<string> references, string subject = null)
        {
            var variant = testList.AddVariant<TunableTuple>("trait");
            variant.Get<TunableList>("blacklist_traits").AddRange<TunableBasic>(references);
            if (subject != null)
                variant.Set<TunableBasic>("subject", subject);
        }

        /// <summary>
        /// Unlike the buff whitelist, trait whitelisting is a plain list with no "enabled" variant
        /// to switch on first.
        /// </summary>
        public static void TuneTraitWhitelistTest(this TunableList testList, IEnumerable<string> references, string subject = null)
        {
            var variant = testList.AddVariant<TunableTuple>("trait");
            variant.Get<TunableList>("whitelist_traits").AddRange<TunableBasic>(references);
            if (subject != null)
                variant.Set<TunableBasic>("subject", subject);
        }
        #endregion
    }
}
