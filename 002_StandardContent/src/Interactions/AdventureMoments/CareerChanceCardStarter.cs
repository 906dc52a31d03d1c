/*
 * Builds the tuning for a set of adventure moments and appends it to a tuning list when the
 * component is exported. The list receives ten Irresponsible chance-card entries and ten
 * Responsible chance-card entries, each pointing to an existing moment by numeric reference,
 * followed by one chooser moment for each group that lists that group's ten card keys as next
 * moments. A final Career_Starter moment has four action results: one with only a weight modifier,
 * one leading to the Responsible chooser, one leading to the Irresponsible chooser and one leading
 * to Career_ChooseCard. The moments link to each other only through string keys, so every key
 * named in a next_moments list must match a key written by one of these entries.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;

namespace StandardContent.Interactions.AdventureMoments
{
    /// <summary>
    /// Restricts this component to AdventureMomentSet elements.
    /// </summary>
    [AcceptedByElement(typeof(AdventureMomentSet))]
    public class CareerChanceCardStarter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// Describes the moment the export builds. The key it promises, Career_Starter, is the one
        /// written by the last entry of the export.
        /// </summary>
        public override string Notice { get; } = "This adventure moment randomly chooses either Career_ChooseCard or a standard set of cards added to all careers that is associated with the Responsible and Irresponsible traits. This moment always has the key Career_Starter";

        public override string Label { get; } = "Career Starter Moment";

        /// <summary>
        /// Ignores both component and parameter and returns a RelayExportScript wrapping the lambda
        /// below. The tuning is only written when that script runs, and the result is fixed: the
        /// same entries, keys and numbers every time.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new RelayExportScript(script =>
            {
                // The lambda expects script.Tuning to be a TunableList. Any other tuning type
                // makes this cast throw InvalidCastException before any entry is added.
                var master = (TunableList)script.Tuning;
                // Each chance-card entry is a tuple with a "key" enum naming the moment and a
                // "value" tuple describing it. Irresponsible cards use keys _00 through _09.
                var irresponsible_add = master.Add<TunableTuple>();
                irresponsible_add.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_00");
                // Set on the variant returns the variant, so the chain selects the "reference"
                // option and then stores the referenced moment id inside that option. These cards
                // reuse existing moments by reference rather than defining them inline.
                irresponsible_add.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166507");
                var irresponsible_add1 = master.Add<TunableTuple>();
                irresponsible_add1.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_01");
                irresponsible_add1.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166508");
                var irresponsible_add2 = master.Add<TunableTuple>();
                irresponsible_add2.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_02");
                irresponsible_add2.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166509");
                var irresponsible_add3 = master.Add<TunableTuple>();
                irresponsible_add3.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_03");
                irresponsible_add3.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166511");
                var irresponsible_add4 = master.Add<TunableTuple>();
                irresponsible_add4.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_04");
                irresponsible_add4.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166512");
                var irresponsible_add5 = master.Add<TunableTuple>();
                irresponsible_add5.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_05");
                irresponsible_add5.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166513");
                var irresponsible_add6 = master.Add<TunableTuple>();
                irresponsible_add6.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_06");
                irresponsible_add6.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166514");
                var irresponsible_add7 = master.Add<TunableTuple>();
                irresponsible_add7.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_07");
                irresponsible_add7.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166515");
                var irresponsible_add8 = master.Add<TunableTuple>();
                irresponsible_add8.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_08");
                irresponsible_add8.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166517");
                var irresponsible_add9 = master.Add<TunableTuple>();
                irresponsible_add9.Set<TunableEnum>("key", "Career_Irresponsible_ChanceCard_09");
                irresponsible_add9.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166518");
                // The Irresponsible chooser is written as a literal moment instead of a reference,
                // so its contents are defined here.
                var master_irresponsible_chooser_add = master.Add<TunableTuple>();
                master_irresponsible_chooser_add.Set<TunableEnum>("key", "Career_Irresponsible_ChooseCard");
                // Walks value, then the literal option, then its "_finish_actions" list, and
                // appends a single finish action. The chooser's outcomes hang off that one action.
                var irresponsible_chooser_add = master_irresponsible_chooser_add.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "literal")
                    .Get<TunableTuple>("literal").Get<TunableList>("_finish_actions").Add<TunableTuple>();

                var irresponsible_chooser_add_action_list = irresponsible_chooser_add.Get<TunableList>("action_results");
                // A single action result carries every Irresponsible card in its next_moments
                // list, so this chooser has one outcome naming ten possible follow-up moments.
                var irresponsible_chooser_add_next_moment_list = irresponsible_chooser_add_action_list.Add<TunableTuple>().Get<TunableList>("next_moments");

                // These strings must match the ten keys written above character for character.
                // Adding or renaming a card means updating both the entry and this list.
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_00");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_01");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_02");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_03");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_04");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_05");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_06");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_07");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_08");
                irresponsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Irresponsible_ChanceCard_09");




                // Mirrors the Irresponsible block for the Responsible cards, with keys _00 through
                // _09 and their own referenced moment ids.
                var responsible_add = master.Add<TunableTuple>();
                responsible_add.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_00");
                responsible_add.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166496");
                var responsible_add1 = master.Add<TunableTuple>();
                responsible_add1.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_01");
                responsible_add1.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166497");
                var responsible_add2 = master.Add<TunableTuple>();
                responsible_add2.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_02");
                responsible_add2.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166498");
                var responsible_add3 = master.Add<TunableTuple>();
                responsible_add3.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_03");
                responsible_add3.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166499");
                var responsible_add4 = master.Add<TunableTuple>();
                responsible_add4.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_04");
                responsible_add4.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166501");
                var responsible_add5 = master.Add<TunableTuple>();
                responsible_add5.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_05");
                responsible_add5.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166502");
                var responsible_add6 = master.Add<TunableTuple>();
                responsible_add6.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_06");
                responsible_add6.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166503");
                var responsible_add7 = master.Add<TunableTuple>();
                responsible_add7.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_07");
                responsible_add7.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166504");
                var responsible_add8 = master.Add<TunableTuple>();
                responsible_add8.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_08");
                responsible_add8.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166505");
                var responsible_add9 = master.Add<TunableTuple>();
                responsible_add9.Set<TunableEnum>("key", "Career_Responsible_ChanceCard_09");
                responsible_add9.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "reference").Set<TunableBasic>("reference", "166506");
                // Built exactly like the Irresponsible chooser: a literal moment with one finish
                // action and one action result whose next_moments list names the ten Responsible
                // card keys below.
                var master_responsible_chooser_add = master.Add<TunableTuple>();
                master_responsible_chooser_add.Set<TunableEnum>("key", "Career_Responsible_ChooseCard");
                var responsible_chooser_add = master_responsible_chooser_add.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "literal")
                    .Get<TunableTuple>("literal").Get<TunableList>("_finish_actions").Add<TunableTuple>();

                var responsible_chooser_add_action_list = responsible_chooser_add.Get<TunableList>("action_results");
                var responsible_chooser_add_next_moment_list = responsible_chooser_add_action_list.Add<TunableTuple>().Get<TunableList>("next_moments");

                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_00");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_01");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_02");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_03");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_04");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_05");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_06");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_07");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_08");
                responsible_chooser_add_next_moment_list.Add<TunableEnum>("Career_Responsible_ChanceCard_09");




                // Career_Starter is the entry moment. It is written last, after every key it leads
                // to directly or indirectly has already been added to the list.
                var master_standard_add = master.Add<TunableTuple>();
                master_standard_add.Set<TunableEnum>("key", "Career_Starter");
                var standard_add = master_standard_add.Get<TunableTuple>("value").Set<TunableVariant>("aventure_moment", "literal")
                    .Get<TunableTuple>("literal").Get<TunableList>("_finish_actions").Add<TunableTuple>();

                // This action_results list receives four results in order: a weight-only result,
                // the Responsible chooser, the Irresponsible chooser and Career_ChooseCard.
                var standard_add_action_list = standard_add.Get<TunableList>("action_results");


                // The first result lists no next moments. Its only content is one weight modifier
                // with no test set.
                var standard_add_weight_modifer_list = standard_add_action_list.Add<TunableTuple>().Get<TunableList>("weight_modifiers");

                // The multiplier is passed as the string "3", as all numeric values in this tuning
                // are.
                standard_add_weight_modifer_list.Add<TunableTuple>().Set<TunableBasic>("weight_multiplier", "3");


                // The second result leads to the Responsible chooser, and its weight depends on
                // two trait tests on the same trait id.
                var standard_chooser_moment = standard_add_action_list.Add<TunableTuple>();

                standard_chooser_moment.Get<TunableList>("next_moments").Add<TunableEnum>("Career_Responsible_ChooseCard");
                var standard_chooser_moment_weight_modifier_list = standard_chooser_moment.Get<TunableList>("weight_modifiers");

                var standard_chooser_moment_trait_add = standard_chooser_moment_weight_modifier_list.Add<TunableTuple>();
                // Selects the "trait" option of the modifier's test variant and fills it in. The
                // subject is Actor and the whitelist holds trait 161625, paired with multiplier 5.
                var standard_chooser_moment_trait_add_tunable_tuple = standard_chooser_moment_trait_add.Set<TunableVariant>("test", "trait").Get<TunableTuple>("trait");

                standard_chooser_moment_trait_add_tunable_tuple.Set<TunableEnum>("subject", "Actor");
                standard_chooser_moment_trait_add_tunable_tuple.Get<TunableList>("whitelist_traits").Add<TunableBasic>("161625");
                standard_chooser_moment_trait_add.Set<TunableBasic>("weight_multiplier", "5");


                // Holds the same trait id as a blacklist entry, paired with multiplier 0. Together
                // the two modifiers split on whether the actor has that trait: the whitelist case
                // pairs with 5, the blacklist case with 0.
                var standard_chooser_moment_trait_add1 = standard_chooser_moment_weight_modifier_list.Add<TunableTuple>();
                var standard_chooser_moment_trait_add1_tunable_tuple = standard_chooser_moment_trait_add1.Set<TunableVariant>("test", "trait").Get<TunableTuple>("trait");

                // Unlike the first test, this one fills its blacklist before setting its subject.
                // The order of these two Set calls does not change the tuple being built.
                standard_chooser_moment_trait_add1_tunable_tuple.Get<TunableList>("blacklist_traits").Add<TunableBasic>("161625");
                standard_chooser_moment_trait_add1_tunable_tuple.Set<TunableEnum>("subject", "Actor");
                standard_chooser_moment_trait_add1.Set<TunableBasic>("weight_multiplier", "0");


                // The third result leads to the Irresponsible chooser and follows the same
                // whitelist and blacklist pattern, using trait id 161626.
                var standard_chooser_moment1 = standard_add_action_list.Add<TunableTuple>();

                standard_chooser_moment1.Get<TunableList>("next_moments").Add<TunableEnum>("Career_Irresponsible_ChooseCard");
                var standard_chooser_moment_weight_modifier_list1 = standard_chooser_moment1.Get<TunableList>("weight_modifiers");

                var standard_chooser_moment_trait_add2 = standard_chooser_moment_weight_modifier_list1.Add<TunableTuple>();

                // Sets the test to "trait" and whitelists 161626 in one chain. This test sets no
                // subject field.
                standard_chooser_moment_trait_add2.Set<TunableVariant>("test", "trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("161626");

                // Multiplier 5 is paired with the whitelist test, as in the Responsible result.
                standard_chooser_moment_trait_add2.Set<TunableBasic>("weight_multiplier", "5");


                var standard_chooser_moment_trait_add3 = standard_chooser_moment_weight_modifier_list1.Add<TunableTuple>();

                // Blacklists the same trait id 161626, matching the whitelist above.
                standard_chooser_moment_trait_add3.Set<TunableVariant>("test", "trait").Get<TunableTuple>("trait").Get<TunableList>("blacklist_traits").Add<TunableBasic>("161626");

                // Multiplier 0 is paired with the blacklist test on 161626.
                standard_chooser_moment_trait_add3.Set<TunableBasic>("weight_multiplier", "0");



                // The fourth result names Career_ChooseCard, a key that no entry in this list
                // defines. It has no weight modifiers, so its weight is not changed by any trait
                // test here.
                var standard_chooser_moment2 = standard_add_action_list.Add<TunableTuple>();
                standard_chooser_moment2.Get<TunableList>("next_moments").Add<TunableEnum>("Career_ChooseCard");
            });
        }
    }
}
