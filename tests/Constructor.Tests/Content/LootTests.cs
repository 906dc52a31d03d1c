/*
 * Checks that several element plugs export the expected tuning XML, SimData and string-table
 * entries into one package. Each test creates a root element with Create, adds or fills components
 * found through CompoPlugReg, then calls BuildAndExport, which rebuilds every root element,
 * exports and reads the package back. Resources are then found by the element's tuning instance
 * key with Tuning, SimData and Strings. Some tests also inspect child elements that the build
 * generated under the root, and pick each one out by its plug type.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Actions.Loot.Global;
using StandardContent.Actions.Loot.Statistics;
using StandardContent.Actions.Loot.Traits;
using StandardContent.Actions.Rewards;
using StandardContent.Actions.Rewards.General;
using StandardContent.Actions.Rewards.Types;
using StandardContent.CivicPolicies;
using StandardContent.CivicPolicies.General;
using StandardContent.CivicPolicies.ResidentLootElement;
using StandardContent.ClubRules;
using StandardContent.LotTraits;
using StandardContent.LotTraits.Actions;
using Xunit;

namespace Constructor.Tests.Content
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own temporary working
    /// directory, copied SimData templates and new project, and files written by one export do not
    /// reach another test.
    /// </summary>
    public class LootTests : ContentTest
    {
        [Fact]
        public void LootExportsItsActionsWithTheCooldownTestAndTheInjectorScript()
        {
            var loot = Create<Loot>("Bonus");
            // The trait is given as raw user input text, and the same text must appear unchanged
            // in the trait_add entry.
            InputRefType.SetUserInput(loot.CreateUserCompo(CompoPlugReg.Get<AddTraitAction>()).GetObject("Value"), "12345");
            var change = loot.CreateUserCompo(CompoPlugReg.Get<ChangeStatisticAction>());
            // The input holds a number, then "<<<" and a label; only the number is expected in the
            // exported stat element.
            InputRefType.SetUserInput(change.GetObject("Statistic"), "16650 <<< Fun");
            // The double 25.0 must be written as "25", with no decimal part.
            change.GetObject("Value").Value = 25.0;
            change.GetObject("Chance").Value = 40;
            // The cooldown component keeps its defaults; the build gives the loot one generated
            // Commodity child, which the checks below look for.
            loot.CreateUserCompo(CompoPlugReg.Get<LootCooldown>());
            InputRefType.SetUserInput(loot.CreateUserCompo(CompoPlugReg.Get<LootInjector>()).GetObject("Loot"), "109228");

            // BuildAndExport fails the test if the export reports any error, so every assertion
            // below runs on a package written without errors.
            var resources = BuildAndExport();

            var tuning = Tuning(resources, loot);
            Assert.Equal(("LootActions", "action", "interactions.utils.loot"), Header(tuning));
            // trait_add is a direct V child of loot_actions, while the statistic change and the
            // cooldown's set_max below sit one V deeper, so the paths differ.
            Assert.Equal("12345", tuning.XPathSelectElement("L[@n='loot_actions']/V[@t='trait_add']/U/T[@n='trait']").Value);
            var statistic = tuning.XPathSelectElement("L[@n='loot_actions']/V/V[@t='statistic_change']/U");
            Assert.Equal(("16650", "25", "40"), (statistic.XPathSelectElement("T[@n='stat']").Value, statistic.XPathSelectElement("T[@n='amount']").Value, statistic.XPathSelectElement("U[@n='chance']/T").Value));
            // Single throws unless the build generated exactly one Commodity child, so a missing
            // or doubled cooldown statistic fails here.
            var cooldown = Key(loot.ChildNodes.OfType<Element>().Single(x => x.Plug is StandardContent.Commodities.Commodity)).ToString();
            Assert.Equal(cooldown, tuning.XPathSelectElement("L[@n='loot_actions']/V/V[@t='statistic_set_max']/U/T[@n='stat']").Value);
            // Every action in loot_actions, including the generated set_max one, must carry a
            // statistic test on the cooldown commodity.
            Assert.All(tuning.XPathSelectElements("L[@n='loot_actions']/V"), x => Assert.Equal(cooldown, x.XPathSelectElement(".//L[@n='tests']/L/V[@t='statistic']/U/T[@n='stat']").Value));
            // The injector's pair is written to a script file in the working directory as "(loot
            // key, 109228), ", trailing comma and space included.
            Assert.Contains($"({Key(loot)}, 109228), ", File.ReadAllText("Ann_LootTests.py"));
        }

        [Fact]
        public void RewardOfAHouseholdExportsMoneyAndItsInfo()
        {
            var reward = Create<Reward>("Bonus");
            // The name typed here should reach the string table. The SimData stores its key at
            // offset 112.
            reward.CreateUserCompo(CompoPlugReg.Get<RewardInfo>()).GetObject("Name").Value = "Bonus";
            reward.CreateUserCompo(CompoPlugReg.Get<MoneyReward>()).GetObject("Value").Value = 500;
            // Setting DeliverWithMail gives the tuning the HouseholdReward class and a
            // deliver_with_mail value of "True", as C# formats a bool.
            reward.CreateUserCompo(CompoPlugReg.Get<HouseholdReward>()).GetObject("DeliverWithMail").Value = true;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, reward);
            Assert.Equal(("HouseholdReward", "reward", "rewards.reward"), Header(tuning));
            // "//" matches the value element at any depth under the money variant.
            Assert.Equal("500", tuning.XPathSelectElement("L[@n='rewards']/V[@t='specific_reward']/V[@t='money']//T[@n='value']").Value);
            Assert.Equal("True", tuning.XPathSelectElement("T[@n='deliver_with_mail']").Value);
            var data = SimData(resources, reward);
            // The four bytes at 112 form a string-table key, and looking it up must give back the
            // name.
            Assert.Equal("Bonus", Strings(resources)[BitConverter.ToUInt32(data, 112)]);
            // The eight bytes at offset 96 and the four at 104 must equal fixed constants.
            Assert.Equal((0x30f0846c783606f9ul, 0x2f7d0004u), (BitConverter.ToUInt64(data, 96), BitConverter.ToUInt32(data, 104)));
        }

        [Fact]
        public void LotTraitWithALotBuffLoadsItsLootsAndGeneratesItsUI()
        {
            var lotTrait = Create<LotTrait>("Haunted");
            // GetFirstCompo works because a new LotTrait already carries this info component,
            // whereas the other components are added with CreateUserCompo.
            lotTrait.GetFirstCompo(CompoPlugReg.Get<LotTraitInfo>()).GetObject("Name").Value = "Haunted";
            // A default lot buff makes the build generate Loot children and a LotTraitUI child
            // under the lot trait.
            lotTrait.CreateUserCompo(CompoPlugReg.Get<LotBuff>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, lotTrait);
            var generated = lotTrait.ChildNodes.OfType<Element>().ToList();
            // Each generated loot is keyed by the type of its first action, for example "buff" and
            // "buff_removal". ToDictionary throws if two loots share that type.
            var loots = generated.Where(x => x.Plug is Loot).ToDictionary(x => Tuning(resources, x).XPathSelectElement("L/V").Attribute("t").Value, x => Key(x).ToString());
            Assert.Equal(("ZoneModifier", "zone_modifier", "zone_modifier.zone_modifier"), Header(tuning));
            Assert.Equal(loots["buff"], tuning.XPathSelectElement("L[@n='enter_lot_loot']/T").Value);
            Assert.Equal(loots["buff_removal"], tuning.XPathSelectElement("L[@n='exit_lot_loot']/T").Value);
            var ui = Tuning(resources, generated.Single(x => x.Plug is LotTraitUI));
            Assert.Equal(Key(lotTrait).ToString(), ui.XPathSelectElement("T[@n='zone_modifier_reference']").Value);
            // The name is written as hexadecimal text. Convert.ToUInt32 with base 16 also accepts
            // a "0x" prefix, so "0x0000ABCD" parses to 43981 for the lookup.
            Assert.Equal("Haunted", Strings(resources)[Convert.ToUInt32(ui.XPathSelectElement("T[@n='zone_modifier_name']").Value, 16)]);
        }

        [Fact]
        public void LotTraitUIWritesItsTextsIconAndLotTrait()
        {
            var lotTrait = Create<LotTrait>("Quiet");
            var ui = Create<LotTraitUI>("Quiet UI");
            var info = ui.GetFirstCompo(CompoPlugReg.Get<LotTraitUIInfo>());
            info.GetObject("Description").Value = "Nobody shouts here.";
            // The LotTrait property takes a reference to an element that already exists, not a
            // newly owned one.
            ExistingRefType.GetExistingElementSubprop(info.GetObject("LotTrait")).Value = new SerializableNodeReference(lotTrait);

            var resources = BuildAndExport();

            var tuning = Tuning(resources, ui);
            Assert.Equal(("ZoneModifierDisplayInfo", "user_interface_info", "zone_modifier.zone_modifier_display_info"), Header(tuning));
            var data = SimData(resources, ui);
            var strings = Strings(resources);
            // No name is set, so the element's label "Quiet UI" is stored as the name key at 0x58.
            // The description key is at 0x40.
            Assert.Equal(("Quiet UI", "Nobody shouts here."), (strings[BitConverter.ToUInt32(data, 0x58)], strings[BitConverter.ToUInt32(data, 0x40)]));
            // The eight bytes at 0x60 hold the referenced lot trait's instance key.
            Assert.Equal(Key(lotTrait), BitConverter.ToUInt64(data, 0x60));
        }

        [Fact]
        public void CivicPolicyExportsItsEffectsAndVoteStatistic()
        {
            var policy = Create<CivicPolicy>("Quiet Streets");
            policy.CreateUserCompo(CompoPlugReg.Get<CivicPolicyInfo>()).GetObject("Name").Value = "Quiet Streets";

            var resources = BuildAndExport();

            var tuning = Tuning(resources, policy);
            var generated = policy.ChildNodes.OfType<Element>().ToList();
            // The build generates the vote statistic and the resident loot effect as children.
            // Each Single fails unless exactly one of that kind exists.
            var statistic = generated.Single(x => x.Plug is StandardContent.Statistics.Statistic);
            Assert.Equal(("StreetCivicPolicy", "snippet", "civic_policies.street_civic_policy"), Header(tuning));
            Assert.Equal(Key(generated.Single(x => x.Plug is CivicPolicyResidentLootElement)).ToString(), tuning.XPathSelectElement("L[@n='civic_policy_effects']/T").Value);
            Assert.Equal(Key(statistic).ToString(), tuning.XPathSelectElement("T[@n='vote_count_statistic']").Value);
            // The generated vote statistic must be capped at 99.
            Assert.Equal("99", Tuning(resources, statistic).XPathSelectElement("T[@n='max_value_tuning']").Value);
        }

        [Fact]
        public void CivicPolicyResidentLootEffectListsEnactAndRepealLoots()
        {
            var effect = Create<CivicPolicyResidentLootElement>("Calm");
            var compo = effect.CreateUserCompo(CompoPlugReg.Get<CivicPolicyResidentLootEffect>());
            // One loot entry with default settings goes into EnactLoot, and the build turns it
            // into a generated Loot child. RepealLoot is left empty, so the tuning must have no
            // entries for it.
            compo.GetCollection("EnactLoot").CreateUserCompo(CompoPlugReg.Get<StandardContent.Shared.ListValues.LootValue>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, effect);
            Assert.Equal(("StreetResidentSimLootEffect", "snippet", "civic_policies.street_civic_policy_effect"), Header(tuning));
            Assert.Equal(Key(effect.ChildNodes.OfType<Element>().Single(x => x.Plug is Loot)).ToString(), tuning.XPathSelectElement("L[@n='enact_loot']/T").Value);
            Assert.Empty(tuning.XPathSelectElements("L[@n='repeal_loot']/T"));
        }

        [Fact]
        public void ClubRuleWritesItsCategoryAndTextsToTuningAndSimData()
        {
            var rule = Create<ClubRule>("No Shouting");
            var info = rule.CreateUserCompo(CompoPlugReg.Get<ClubRuleInfo>());
            info.GetObject("Name").Value = "No Shouting";
            // The category is stored as its uint value. Tuning writes its name, while SimData
            // holds the number 7 at offset 64.
            info.GetObject("Category").Value = (uint)ClubRuleCategories.Hobbies;
            // IsSocial true must appear as the byte 1 at SimData offset 89.
            info.GetObject("IsSocial").Value = true;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, rule);
            Assert.Equal(("ClubInteractionGroup", "club_interaction_group", "clubs.club_tuning"), Header(tuning));
            Assert.Equal("HOBBIES", tuning.XPathSelectElement("T[@n='category']").Value);
            var data = SimData(resources, rule);
            Assert.Equal((7u, (byte)1), (BitConverter.ToUInt32(data, 64), data[89]));
            // The name's string key is at SimData offset 92.
            Assert.Equal("No Shouting", Strings(resources)[BitConverter.ToUInt32(data, 92)]);
        }
    }
}
