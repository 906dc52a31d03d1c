/*
 * Defines the venue element type and how it becomes venue tuning plus a companion SimData
 * resource. Building hands the element to the root component builder. Export loads a SimData
 * template and passes the element, tuning and SimData handler to ExportManager.ExportComponents.
 * It then queues the SimData resource and writes a block of fixed tuning values. GetTuningTypeInfo
 * supplies the class, module and instance type the tuning is written under.
 */
using Constructor;
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.Tuning;
using System;
using System.Collections.Generic;

namespace StandardContent.Venues.VenueTypes
{
    public class VenueType : TuningPlug
    {
        public override List<string> PresetDirs { get; } = new List<string>()
        {
            "Venue"
        };

        public override string GroupLabel => "Subordinate Types";

        public override Constructor.HelpPages.HelpInfo HelpInfo => Constructor.HelpPages.HelpInfo.Empty;

        public override string Label => "Venue Type (incomplete and untested, use at your own risk)";

        /// <summary>
        /// Nothing is done on creation; all content comes from components added later.
        /// </summary>
        public override void OnCreate(Element element,
            bool isGenerated)
        { }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }
        protected override void Export(Element element, TuningHeader tuning)
        {
            // The handler starts from the Venue SimData template, and component exports write into
            // it at fixed offsets.
            var simData = new SimDataHandler("SimData/Venue.data");

            // This must run before the SimData is queued, since components such as the venue info
            // write into simData here.
            ExportManager.ExportComponents(element, tuning, simData);

            // Queues the SimData stream under a fixed resource type, the tuning's instance key,
            // and a group derived by FNV24-hashing the tuning's instance type string.
            Constructor.Scripts.ExportManager.Current.QueueTGIResource(simData.Stream, 1415235194, tuning.InstanceKey, Constructor.Utilities.FNVHasher.FNV24(tuning.InstanceType));
            
            tuning.Set<TunableBasic>("allow_game_triggered_events", "True");

            var backgroundEventSchedule = tuning.Get<TunableTuple>("background_event_schedule");
            var scheduleEntries = backgroundEventSchedule.Get<TunableList>("schedule_entries");

            // Adds the BuyCat_Community enum to the category_tags list.
            tuning.Get<TunableList>("category_tags").Add<TunableEnum>("BuyCat_Community");

            // Each summoning key maps to a list of species entries, and each species entry picks a
            // variant action.
            var npcSummerningBehavior = tuning.Get<TunableList>("npc_summoning_behavior");

            var pickAnotherGathering = npcSummerningBehavior.Add<TunableTuple>();
            pickAnotherGathering.Set<TunableEnum>("key", "Ask_To_Hang_Out");

            var humanPickAnotherGathering = pickAnotherGathering.Get<TunableList>("value").Add<TunableTuple>();
            humanPickAnotherGathering.Set<TunableEnum>("key", "HUMAN");
            // For a human asked to hang out, the create_situation variant names the situation to
            // start.
            humanPickAnotherGathering.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "101273");

            var summonPlayer = npcSummerningBehavior.Add<TunableTuple>();
            summonPlayer.Set<TunableEnum>("key", "BRING_PLAYER_SIM_TO_LOT");

            var humanSummonPlayer = summonPlayer.Get<TunableList>("value").Add<TunableTuple>();
            humanSummonPlayer.Set<TunableEnum>("key", "HUMAN");
            // This key selects notify_zone_director instead of creating a situation.
            humanSummonPlayer.Set<TunableVariant>("value", "notify_zone_director");

            var defaultSummerning = npcSummerningBehavior.Add<TunableTuple>();
            defaultSummerning.Set<TunableEnum>("key", "DEFAULT");

            var humanSummonSituation = defaultSummerning.Get<TunableList>("value").Add<TunableTuple>();
            humanSummonSituation.Set<TunableEnum>("key", "HUMAN");
            humanSummonSituation.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "101273");

            var inviteOver = npcSummerningBehavior.Add<TunableTuple>();
            inviteOver.Set<TunableEnum>("key", "Invite_Over");

            // Invite_Over gets three species entries, CAT, DOG and HUMAN, and all of them create
            // the same situation.
            var inviteOverCats = inviteOver.Get<TunableList>("value");

            var catInviteOver = inviteOverCats.Add<TunableTuple>();
            catInviteOver.Set<TunableEnum>("key", "CAT");
            catInviteOver.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "101273");

            var dogInviteOver = inviteOverCats.Add<TunableTuple>();
            dogInviteOver.Set<TunableEnum>("key", "DOG");
            dogInviteOver.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "101273");

            var humanInviteOver = inviteOverCats.Add<TunableTuple>();
            humanInviteOver.Set<TunableEnum>("key", "HUMAN");
            humanInviteOver.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "101273");

            var voodoosummon = npcSummerningBehavior.Add<TunableTuple>();
            voodoosummon.Set<TunableEnum>("key", "Voodoo_Summon");

            var humanVoodooSummon = voodoosummon.Get<TunableList>("value").Add<TunableTuple>();
            humanVoodooSummon.Set<TunableEnum>("key", "HUMAN");
            // Voodoo_Summon uses a different situation id from the other create_situation entries.
            humanVoodooSummon.Set<TunableVariant>("value", "create_situation")
                .Get<TunableTuple>("create_situation").Set<TunableBasic>("situation_to_create", "40508");

            var requiredObjectsCollection = tuning.Get<TunableList>("required_objects");

            tuning.Set<TunableBasic>("visible_in_map_view", "True");
            // zone_fixup is set to the add_to_background_situation variant with no further fields.
            tuning.Set<TunableVariant>("zone_fixup", "add_to_background_situation");

            var zone_mods = tuning.Get<TunableList>("zone_modifiers");
            // zone_modifiers receives one fixed entry, whatever components were attached.
            zone_mods.Add<TunableBasic>("235291");
        }
        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // These three strings fix the tuning's class, its Python module, and the "venue"
            // instance type.
            return new TuningTypeInfo()
            {
                Class = "Venue",
                Module = "venues.venue_tuning",
                InstanceType = "venue"
            };
        }
    }
}
