/*
 * Defines a component plug, accepted by Career elements, that stores a career type choice and five
 * age flags, plus an export script that turns them into career tuning. On export, Run writes the
 * availability age test from the flags and a fixed rabbit-hole value. It then switches on the type
 * to set career_category, call SimDataHandler.Write for the three types other than full time, and
 * apply a type-specific block of tuning. Career messages follow for every type. Many of their
 * texts come from a CareerMessages component on the same parent element when its override is
 * filled in, and otherwise from the defaults of a fresh CareerTypeData.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System;


namespace StandardContent.Careers.Base.General
{
    /// <summary>
    /// Ties the plug to Career elements. AddMessage below looks for a CareerMessages component on
    /// the parent element of the component being exported.
    /// </summary>
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerType : StandardCompoPlug, ILegacyExportableTuningCompo
    {

        /// <summary>
        /// Both arguments are ignored and a new BaseExportScript is returned on every call, so no
        /// export state is kept between exports; all the work happens in that script's Run.
        /// </summary>
        public ExportScript GetExportScript(Constructor.Components.Component component, object parameter) {
            return new BaseExportScript();
        }

        /// <summary>
        /// The underlying type is uint, so the option default of 0u set in OnSetup maps to
        /// FullTime. Run casts the stored value back to this enum. A value outside 0 to 3 matches
        /// no switch case, so neither career_category nor any type-specific block is written,
        /// though the age test, the rabbit-hole value and the messages still are.
        /// </summary>
        public enum CareerTypes : uint
        {
            FullTime = 0,
            PartTime = 1,
            School = 2,
            Volunteer = 3
        }

        /// <summary>
        /// The keys added here are the exact strings the export script reads through PropGetter
        /// ("Type", "AllowChild" and so on), so renaming one here without renaming it in Run or
        /// TuneAgeTests breaks the lookup. By default child and teen are excluded, and young adult,
        /// adult and elder are allowed.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            // The default 0u selects FullTime, the first enum member.
            schema.Add("Type", OptionPlug.CreateFromEnum("Type", typeof(CareerTypes), 0u));
            schema.Add("AllowChild", new BooleanPlug("Allow Child", false));
            schema.Add("AllowTeen", new BooleanPlug("Allow Teen", false));
            schema.Add("AllowYoungAdult", new BooleanPlug("Allow Young Adult", true));
            schema.Add("AllowAdult", new BooleanPlug("Allow Adult", true));
            schema.Add("AllowElder", new BooleanPlug("Allow Elder", true));

        }
        /// <summary>
        /// Not read by the export script below, so changing it leaves the exported tuning
        /// unchanged.
        /// </summary>
        public override string Label { get; } = "Career Type";

        /// <summary>
        /// Declares no fields of its own. Everything it writes goes through the Tuning and
        /// SimDataHandler members, and every setting it reads comes from Compo. Each step therefore
        /// acts on shared export output, and later steps can add to nodes that earlier steps
        /// reached.
        /// </summary>
        protected class BaseExportScript : ExportScript
        {

            /// <summary>
            /// The availability test is added first, then the type block, then the messages. The
            /// four type methods write the same node names, such as demotion_buff and
            /// early_promotion_chance, but the switch runs exactly one of them per export, so they
            /// never overwrite each other.
            /// </summary>
            protected override void Run() {

                // Runs before the switch and for every type, including an out-of-range one.
                TuneAgeTests();
                // Written for every type as a literal string value.
                Tuning.Set<TunableBasic>("career_rabbit_hole", "234354");
                // Built once and passed to TuneCareerMessages, which reads its default texts
                // whenever AddMessage finds no override.
                CareerTypeData careerTypeData = GetTypeData();

                // The stored option is read as an object and cast to CareerTypes; the four cases
                // below cover every declared member.
                switch ((CareerTypes) PropGetter.GetValueAsObject(Compo, "Type"))
                {
                    // Unlike the other three cases, this one makes no SimDataHandler.Write call.
                    case CareerTypes.FullTime:
                        Tuning.Set<TunableEnum>("career_category",  "Work");
                        TuneFullTime();
                        break;
                    case CareerTypes.PartTime:
                        // Part time uses the TeenPartTime category, with its tuning coming from
                        // TunePartTime. The same first argument, 64, is passed to Write in all
                        // three non-full-time cases, and only the second value differs: 3 here, 2
                        // for school, 4 for volunteer.
                        Tuning.Set<TunableEnum>("career_category", "TeenPartTime");
                        SimDataHandler.Write(64, 3);
                        TunePartTime();
                        break;
                    // TuneSchool, unlike the other type blocks, sets no story progression and no
                    // start level modifiers, and it chooses the Cannot_Quit variant.
                    case CareerTypes.School:
                        Tuning.Set<TunableEnum>("career_category", "School");
                        SimDataHandler.Write(64, 2);
                        TuneSchool();
                        break;
                    // Volunteer is paired with TuneAfterschool, whose body matches TunePartTime
                    // except that its retiring test leaves out CHILD.
                    case CareerTypes.Volunteer:
                        Tuning.Set<TunableEnum>("career_category", "Volunteer");
                        SimDataHandler.Write(64, 4);
                        TuneAfterschool();
                        break;
                } 

                // Written after the type block for all types, with the same CareerTypeData
                // defaults whatever the type.
                TuneCareerMessages(careerTypeData);
            }

            /// <summary>
            /// Used for the Volunteer type. Fills the joining, quitting and retiring story
            /// progression multipliers, the level-loss and buff settings, the quit dialog and three
            /// start level modifiers. Every write matches TunePartTime except the retiring ages
            /// list, so a change meant for both must be made in both.
            /// </summary>
            private void TuneAfterschool()
            {

                // Fetched once so the joining, quitting and retiring variants below are all set on
                // the same tuple.
                TunableTuple careerStoryProgression = Tuning.Get<TunableTuple>("career_story_progression");

                // Switches joining to its enabled variant and reaches the multipliers list inside
                // it. Three entries are appended in order: 1.5 for trait 16823, 0.5 for trait
                // 9599, and 1.5 for a skill test.
                TunableList multipliersList = careerStoryProgression.Set<TunableVariant>("joining", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1 = multipliersList.Add<TunableTuple>();
                multiplier1.Set<TunableBasic>("multiplier", "1.5");

                // Each multiplier's tests list gets one inner list holding a single test, here a
                // trait test whose whitelist holds one trait id.
                multiplier1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2 = multipliersList.Add<TunableTuple>();
                multiplier2.Set<TunableBasic>("multiplier", "0.5");

                multiplier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");

                TunableTuple multiplier3 = multipliersList.Add<TunableTuple>();
                multiplier3.Set<TunableBasic>("multiplier", "1.5");

                // This skill test sets only the skill id and no skill_range, unlike the full-time
                // skill test, which adds a lower bound of 3.
                multiplier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("skill_test").Get<TunableTuple>("skill_test").Set<TunableBasic>("skill", "16705");

                // Quitting gets two entries that swap the multipliers of the first two joining
                // entries for the same traits: 0.5 for 16823 and 1.5 for 9599.
                TunableList multipliersListQ = careerStoryProgression.Set<TunableVariant>("quitting", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1q = multipliersListQ.Add<TunableTuple>();
                multiplier1q.Set<TunableBasic>("multiplier", "0.5");

                multiplier1q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2q = multipliersListQ.Add<TunableTuple>();
                multiplier2q.Set<TunableBasic>("multiplier", "1.5");

                multiplier2q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");


                // Retiring gets a single entry with multiplier 0, gated on an age test.
                TunableList multipliersListR =  careerStoryProgression.Set<TunableVariant>("retiring", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1r = multipliersListR.Add<TunableTuple>();
                multiplier1r.Set<TunableBasic>("multiplier", "0");

                // The chain adds an inner test list and a sim_info test, switches its ages to
                // specified, and returns the list that the age names go into.
                TunableList retiringAges = multiplier1r.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("sim_info")
                    .Get<TunableTuple>("sim_info")
                    .Set<TunableVariant>("ages", "specified")
                    .Get<TunableList>("specified");
                // Volunteer lists TEEN, YOUNGADULT and ADULT; the part-time and full-time blocks
                // also list CHILD. ELDER appears in none of the three.
                retiringAges.Add<TunableEnum>("TEEN");
                retiringAges.Add<TunableEnum>("YOUNGADULT");
                retiringAges.Add<TunableEnum>("ADULT");

                Tuning.Set<TunableBasic>("days_to_level_loss", "2");
                
                // Each buff block switches its variant to enabled, then writes a buff_reason as a
                // hex literal and a buff_type as a numeric id, both stored as strings.
                TunableTuple demotionBuff = Tuning.Set<TunableVariant>("demotion_buff", "enabled").Get<TunableTuple>("enabled");
                demotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x72708373");
                demotionBuff.Set<TunableBasic>("buff_type", "36046");
                
                // Only base_value is set on these two tuples. The full-time block also adds a
                // trait-gated multiplier entry to each.
                Tuning.Get<TunableTuple>("early_promotion_chance").Set<TunableBasic>("base_value", "0.01");

                Tuning.Get<TunableTuple>("early_promotion_modifiers").Set<TunableBasic>("base_value", "0.01");

                TunableTuple firedBuff = Tuning.Set<TunableVariant>("fired_buff", "enabled").Get<TunableTuple>("enabled");
                firedBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x9399F200");
                firedBuff.Set<TunableBasic>("buff_type", "97449");
                
                // Same value as the part-time and full-time blocks; school writes 98771.
                Tuning.Set<TunableBasic>("go_home_to_work_affordance", "98770");
                
                // All four type blocks write the same 600.
                Tuning.Set<TunableBasic>("initial_delay", "600");
                
                // Written in the volunteer and part-time blocks only; school and full time do not
                // write levels_lost_on_leave.
                Tuning.Set<TunableBasic>("levels_lost_on_leave", "0");
                
                TunableTuple promotionBuff = Tuning.Set<TunableVariant>("promotion_buff", "enabled").Get<TunableTuple>("enabled");
                promotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x64105273");
                promotionBuff.Set<TunableBasic>("buff_type", "36045");
                
                // Picks the Can_Quit variant and fills its quit_dialog. The same five writes
                // appear in the part-time and full-time blocks, while school picks Cannot_Quit
                // instead.
                TunableTuple quittableData = Tuning.Set<TunableVariant>("quittable_data", "Can_Quit").Get<TunableTuple>("Can_Quit").Get<TunableTuple>("quit_dialog");
                // The icon goes through two nested variants, enabled and then participant.
                quittableData.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "participant");
                quittableData.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x6A9E0D87");
                quittableData.Set<TunableBasic>("text_ok", "0x140935F4");
                quittableData.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", "0x36E52F06");
                
                // Three modifiers, each with value 1: two gated on trait whitelists and one on a
                // bucks_perks_test. Full time uses values 3, 2 and 1 with different tests here.
                TunableList startLevelModifiers = Tuning.Get<TunableTuple>("start_level_modifiers").Get<TunableList>("modifiers");
                TunableTuple modifier = startLevelModifiers.Add<TunableTuple>();
                modifier.Set<TunableBasic>("modifier", "1");
                modifier.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98698");
                
                TunableTuple modifier2 = startLevelModifiers.Add<TunableTuple>();
                modifier2.Set<TunableBasic>("modifier", "1");
                
                modifier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98699");
                
                TunableTuple modifier3 = startLevelModifiers.Add<TunableTuple>();
                modifier3.Set<TunableBasic>("modifier", "1");
                
                // This test writes bucks_perk directly on the test tuple rather than into a
                // whitelist list.
                modifier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test").Set<TunableBasic>("bucks_perk", "193735");
            }

            /// <summary>
            /// Used for the School type. Writes no story progression, no days_to_level_loss and no
            /// start level modifiers. Instead it hides career info, turns off coworkers, enables an
            /// invite_over block and chooses Cannot_Quit.
            /// </summary>
            private void TuneSchool()
            {
                // The demotion and promotion buffs here use values different from the other three
                // blocks, while the fired buff below matches theirs.
                TunableTuple demotionBuff = Tuning.Set<TunableVariant>("demotion_buff", "enabled").Get<TunableTuple>("enabled");
                demotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0xDC698C6");
                demotionBuff.Set<TunableBasic>("buff_type", "77832");
                
                // The boolean is written as the string False, not as a C# bool.
                Tuning.Set<TunableBasic>("display_career_info", "False");
                
                Tuning.Get<TunableTuple>("early_promotion_chance").Set<TunableBasic>("base_value", "0.01");
                Tuning.Get<TunableTuple>("early_promotion_modifiers").Set<TunableBasic>("base_value", "0.01");
                TunableTuple firedBuff = Tuning.Set<TunableVariant>("fired_buff", "enabled").Get<TunableTuple>("enabled");
                firedBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x9399F200");
                firedBuff.Set<TunableBasic>("buff_type", "97449");
                
                // Differs from the 98770 used by the other three blocks.
                Tuning.Set<TunableBasic>("go_home_to_work_affordance", "98771");

                Tuning.Set<TunableBasic>("has_coworkers", "False");
                
                Tuning.Set<TunableBasic>("initial_delay", "600");
                // Switches invite_over to enabled and fills its chance tuple with a base_chance of
                // 25 and two trait-gated multipliers: 1.5 for trait 29571 and 0 for trait 9602.
                TunableTuple inviteOverEnabled = Tuning.Set<TunableVariant>("invite_over", "enabled").Get<TunableTuple>("enabled");
                TunableTuple inviteOverChance = inviteOverEnabled.Get<TunableTuple>("chance");
                inviteOverChance.Set<TunableBasic>("base_chance", "25");
                TunableList inviteOverChanceMultiplier = inviteOverChance.Get<TunableList>("multipliers");
                TunableTuple multiplier1 = inviteOverChanceMultiplier.Add<TunableTuple>();
                multiplier1.Set<TunableBasic>("multiplier", "1.5");
                
                multiplier1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("29571");
                TunableTuple multiplier2 = inviteOverChanceMultiplier.Add<TunableTuple>();
                multiplier2.Set<TunableBasic>("multiplier", "0");
                
                multiplier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9602");
                
                // Only the dialog text is set on confirmation_dialog.
                inviteOverEnabled.Get<TunableTuple>("confirmation_dialog").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x64745B0E");
                // purpose is an enum name and sim_filter a numeric id, both stored as strings.
                inviteOverEnabled.Set<TunableEnum>("purpose", "Invite_Over");
                inviteOverEnabled.Set<TunableBasic>("sim_filter", "114770");
                
                TunableTuple promotionBuff = Tuning.Set<TunableVariant>("promotion_buff", "enabled").Get<TunableTuple>("enabled");
                promotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0xDC167C98");
                promotionBuff.Set<TunableBasic>("buff_type", "100332");

                // Only the variant is chosen. Cannot_Quit gets no dialog, unlike the Can_Quit
                // blocks, which fill quit_dialog.
                Tuning.Set<TunableVariant>("quittable_data", "Cannot_Quit");
            }

            /// <summary>
            /// Used for the PartTime type. Identical to TuneAfterschool except that its retiring
            /// ages include CHILD, so edits to the shared parts must be made in both.
            /// </summary>
            private void TunePartTime()
            {
                TunableTuple careerStoryProgression = Tuning.Get<TunableTuple>("career_story_progression");

                // Three joining multipliers, in order: 1.5 for trait 16823, 0.5 for trait 9599,
                // and 1.5 for skill 16705.
                TunableList multipliersList = careerStoryProgression.Set<TunableVariant>("joining", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1 = multipliersList.Add<TunableTuple>();
                multiplier1.Set<TunableBasic>("multiplier", "1.5");

                multiplier1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2 = multipliersList.Add<TunableTuple>();
                multiplier2.Set<TunableBasic>("multiplier", "0.5");

                multiplier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");

                TunableTuple multiplier3 = multipliersList.Add<TunableTuple>();
                multiplier3.Set<TunableBasic>("multiplier", "1.5");

                multiplier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("skill_test").Get<TunableTuple>("skill_test").Set<TunableBasic>("skill", "16705");

                // Quitting uses 0.5 for trait 16823 and 1.5 for trait 9599, the reverse of the
                // first two joining entries.
                TunableList multipliersListQ = careerStoryProgression.Set<TunableVariant>("quitting", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1q = multipliersListQ.Add<TunableTuple>();
                multiplier1q.Set<TunableBasic>("multiplier", "0.5");

                multiplier1q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2q = multipliersListQ.Add<TunableTuple>();
                multiplier2q.Set<TunableBasic>("multiplier", "1.5");

                multiplier2q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");

                // Retiring uses one multiplier of 0, tied to four ages.
                TunableList multipliersListR =  careerStoryProgression.Set<TunableVariant>("retiring", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1r = multipliersListR.Add<TunableTuple>();
                multiplier1r.Set<TunableBasic>("multiplier", "0");

                TunableList retiringAges = multiplier1r.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("sim_info")
                    .Get<TunableTuple>("sim_info")
                    .Set<TunableVariant>("ages", "specified")
                    .Get<TunableList>("specified");
                // Listing CHILD here is the only difference from the volunteer block.
                retiringAges.Add<TunableEnum>("CHILD");
                retiringAges.Add<TunableEnum>("TEEN");
                retiringAges.Add<TunableEnum>("YOUNGADULT");
                retiringAges.Add<TunableEnum>("ADULT");

                Tuning.Set<TunableBasic>("days_to_level_loss", "2");
                
                TunableTuple demotionBuff = Tuning.Set<TunableVariant>("demotion_buff", "enabled").Get<TunableTuple>("enabled");
                demotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x72708373");
                demotionBuff.Set<TunableBasic>("buff_type", "36046");
                
                Tuning.Get<TunableTuple>("early_promotion_chance").Set<TunableBasic>("base_value", "0.01");

                Tuning.Get<TunableTuple>("early_promotion_modifiers").Set<TunableBasic>("base_value", "0.01");

                TunableTuple firedBuff = Tuning.Set<TunableVariant>("fired_buff", "enabled").Get<TunableTuple>("enabled");
                firedBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x9399F200");
                firedBuff.Set<TunableBasic>("buff_type", "97449");
                
                Tuning.Set<TunableBasic>("go_home_to_work_affordance", "98770");
                
                Tuning.Set<TunableBasic>("initial_delay", "600");
                
                Tuning.Set<TunableBasic>("levels_lost_on_leave", "0");
                
                TunableTuple promotionBuff = Tuning.Set<TunableVariant>("promotion_buff", "enabled").Get<TunableTuple>("enabled");
                promotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x64105273");
                promotionBuff.Set<TunableBasic>("buff_type", "36045");
                
                // Same quit dialog as the volunteer and full-time blocks.
                TunableTuple quittableData = Tuning.Set<TunableVariant>("quittable_data", "Can_Quit").Get<TunableTuple>("Can_Quit").Get<TunableTuple>("quit_dialog");
                quittableData.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "participant");
                quittableData.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x6A9E0D87");
                quittableData.Set<TunableBasic>("text_ok", "0x140935F4");
                quittableData.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", "0x36E52F06");
                
                // Same three modifiers as the volunteer block, each with value 1.
                TunableList startLevelModifiers = Tuning.Get<TunableTuple>("start_level_modifiers").Get<TunableList>("modifiers");
                TunableTuple modifier = startLevelModifiers.Add<TunableTuple>();
                modifier.Set<TunableBasic>("modifier", "1");
                modifier.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98698");
                
                TunableTuple modifier2 = startLevelModifiers.Add<TunableTuple>();
                modifier2.Set<TunableBasic>("modifier", "1");
                
                modifier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98699");
                
                TunableTuple modifier3 = startLevelModifiers.Add<TunableTuple>();
                modifier3.Set<TunableBasic>("modifier", "1");
                
                modifier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test").Set<TunableBasic>("bucks_perk", "193735");
            }

            /// <summary>
            /// Used for the FullTime type. Differs from part time in several ways: five joining
            /// multipliers with higher values, an extra demotion_chance_modifiers entry,
            /// trait-gated multipliers on both early promotion tuples, start level modifiers of 3,
            /// 2 and 1, and no levels_lost_on_leave write.
            /// </summary>
            private void TuneFullTime() {

                TunableTuple careerStoryProgression = Tuning.Get<TunableTuple>("career_story_progression");

                // Joining multipliers, in list order: 2.5 for trait 16823, 0.5 for trait 9599, 2
                // for trait 27913, 1.5 for trait 16824, and 1.5 for a skill test.
                TunableList multipliersList = careerStoryProgression.Set<TunableVariant>("joining", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1 = multipliersList.Add<TunableTuple>();
                multiplier1.Set<TunableBasic>("multiplier", "2.5");

                multiplier1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2 = multipliersList.Add<TunableTuple>();
                multiplier2.Set<TunableBasic>("multiplier", "0.5");

                multiplier2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");

                TunableTuple multiplier3 = multipliersList.Add<TunableTuple>();
                multiplier3.Set<TunableBasic>("multiplier", "2");

                multiplier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("27913");

                TunableTuple multiplier4 = multipliersList.Add<TunableTuple>();
                multiplier4.Set<TunableBasic>("multiplier", "1.5");

                multiplier4.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16824");

                TunableTuple multiplier5 = multipliersList.Add<TunableTuple>();
                multiplier5.Set<TunableBasic>("multiplier", "1.5");

                // Kept in a variable because two writes go into it: the skill id and an interval
                // range.
                TunableTuple skillTest = multiplier5.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("skill_test").Get<TunableTuple>("skill_test");
                skillTest.Set<TunableBasic>("skill", "16699");
                // Only lower_bound is written, set to 3; no upper bound is written for the
                // skill_interval.
                skillTest.Set<TunableVariant>("skill_range", "interval").Get<TunableTuple>("interval").Get<TunableTuple>("skill_interval").Set<TunableBasic>("lower_bound", "3");

                // Quitting matches the other blocks: 0.5 for trait 16823 and 1.5 for trait 9599.
                TunableList multipliersListQ = careerStoryProgression.Set<TunableVariant>("quitting", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1q = multipliersListQ.Add<TunableTuple>();
                multiplier1q.Set<TunableBasic>("multiplier", "0.5");

                multiplier1q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("16823");

                TunableTuple multiplier2q = multipliersListQ.Add<TunableTuple>();
                multiplier2q.Set<TunableBasic>("multiplier", "1.5");

                multiplier2q.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("9599");


                // Retiring has one multiplier of 0, tied to CHILD, TEEN, YOUNGADULT and ADULT.
                TunableList multipliersListR =  careerStoryProgression.Set<TunableVariant>("retiring", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("multipliers");
                TunableTuple multiplier1r = multipliersListR.Add<TunableTuple>();
                multiplier1r.Set<TunableBasic>("multiplier", "0");

                TunableList retiringAges = multiplier1r.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("sim_info")
                    .Get<TunableTuple>("sim_info")
                    .Set<TunableVariant>("ages", "specified")
                    .Get<TunableList>("specified");
                retiringAges.Add<TunableEnum>("CHILD");
                retiringAges.Add<TunableEnum>("TEEN");
                retiringAges.Add<TunableEnum>("YOUNGADULT");
                retiringAges.Add<TunableEnum>("ADULT");

                Tuning.Set<TunableBasic>("days_to_level_loss", "2");

                TunableTuple demotionBuff = Tuning.Set<TunableVariant>("demotion_buff", "enabled").Get<TunableTuple>("enabled");
                demotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x72708373");
                demotionBuff.Set<TunableBasic>("buff_type", "36046");
                
                // One entry with multiplier 0, tied to trait 32442. Only this block writes
                // demotion_chance_modifiers.
                TunableList demotionChanceModifiersMultipliers = Tuning.Get<TunableTuple>("demotion_chance_modifiers").Get<TunableList>("multipliers");
                TunableTuple demotionChanceModifiersMultipliers1 =  demotionChanceModifiersMultipliers.Add<TunableTuple>();
                demotionChanceModifiersMultipliers1.Set<TunableBasic>("multiplier", "0");
                demotionChanceModifiersMultipliers1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("32442");
                
                // Held in a variable so that base_value and a multiplier entry land on the same
                // tuple.
                TunableTuple earlyPromotionChance = Tuning.Get<TunableTuple>("early_promotion_chance");
                earlyPromotionChance.Set<TunableBasic>("base_value", "0.01");
                
                // Multiplier 10, tied to trait 32444.
                TunableTuple epcm1 =  earlyPromotionChance.Get<TunableList>("multipliers").Add<TunableTuple>();
                epcm1.Set<TunableBasic>("multiplier", "10");
                epcm1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("32444");
                
                TunableTuple earlyPromotionModifiers = Tuning.Get<TunableTuple>("early_promotion_modifiers");
                earlyPromotionModifiers.Set<TunableBasic>("base_value", "0.01");
                
                // Multiplier 20, tied to the same trait 32444 used in the early promotion chance
                // entry above.
                TunableTuple epm1 =  earlyPromotionModifiers.Get<TunableList>("multipliers").Add<TunableTuple>();
                epm1.Set<TunableBasic>("multiplier", "20");
                epm1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("32444");

                TunableTuple firedBuff = Tuning.Set<TunableVariant>("fired_buff", "enabled").Get<TunableTuple>("enabled");
                firedBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x9399F200");
                firedBuff.Set<TunableBasic>("buff_type", "97449");

                Tuning.Set<TunableBasic>("go_home_to_work_affordance", "98770");

                Tuning.Set<TunableBasic>("initial_delay", "600");
                
                TunableTuple promotionBuff = Tuning.Set<TunableVariant>("promotion_buff", "enabled").Get<TunableTuple>("enabled");
                promotionBuff.Set<TunableVariant>("buff_reason", "enabled").Set<TunableBasic>("enabled", "0x64105273");
                promotionBuff.Set<TunableBasic>("buff_type", "36045");
                
                TunableTuple quittableData = Tuning.Set<TunableVariant>("quittable_data", "Can_Quit").Get<TunableTuple>("Can_Quit").Get<TunableTuple>("quit_dialog");
                quittableData.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "participant");
                quittableData.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x6A9E0D87");
                quittableData.Set<TunableBasic>("text_ok", "0x140935F4");
                quittableData.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", "0x36E52F06");
                
                // Three entries: 3 for trait 32431, 2 for the entry with two test lists below, and
                // 1 for trait 98706.
                TunableList startLevelModifiers = Tuning.Get<TunableTuple>("start_level_modifiers").Get<TunableList>("modifiers");
                TunableTuple modifier = startLevelModifiers.Add<TunableTuple>();
                modifier.Set<TunableBasic>("modifier", "3");
                
                modifier.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("32431");
                
                TunableTuple modifier2 = startLevelModifiers.Add<TunableTuple>();
                modifier2.Set<TunableBasic>("modifier", "2");
                
                // This entry's tests list gets two separate inner lists, one a trait whitelist and
                // one a bucks_perks_test, rather than two tests in one inner list. Every other
                // tests list in this file gets a single inner list.
                TunableList modifier2Tests = modifier2.Get<TunableList>("tests");
                modifier2Tests.Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98707");
                modifier2Tests.Add<TunableList>().Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test").Set<TunableBasic>("bucks_perk", "193735");
                
                TunableTuple modifier3 = startLevelModifiers.Add<TunableTuple>();
                modifier3.Set<TunableBasic>("modifier", "1");
                
                modifier3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("98706");
            }

            /// <summary>
            /// Returns a new instance on every call, so the fallback texts are whatever
            /// CareerTypeData holds by default.
            /// </summary>
            private CareerTypeData GetTypeData()
            {
                return new CareerTypeData();
            }

            /// <summary>
            /// Adds one inner list with a sim_info age test to the availability tests and appends
            /// an age for each true flag, in the order child, teen, young adult, adult, elder. With
            /// the OnSetup defaults the list becomes YOUNGADULT, ADULT, ELDER. If every flag is
            /// false, the test is still added with an empty specified list.
            /// </summary>
            private void TuneAgeTests()
            {
                // The key string is written exactly as the tuning names it.
                TunableList ages = Tuning.Get<TunableList>("career_availablity_tests").Add<TunableList>().Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info").Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
                if (PropGetter.GetValueAsBool(Compo, "AllowChild"))
                    ages.Add<TunableEnum>("CHILD");
                if (PropGetter.GetValueAsBool(Compo, "AllowTeen"))
                    ages.Add<TunableEnum>("TEEN");
                if (PropGetter.GetValueAsBool(Compo, "AllowYoungAdult"))
                    ages.Add<TunableEnum>("YOUNGADULT");
                if (PropGetter.GetValueAsBool(Compo, "AllowAdult"))
                    ages.Add<TunableEnum>("ADULT");
                if (PropGetter.GetValueAsBool(Compo, "AllowElder"))
                    ages.Add<TunableEnum>("ELDER");
            }

            /// <summary>
            /// Returns the text key to write for one message. It searches the parent element for
            /// the first CareerMessages component. If none exists, or the property named customProp
            /// plus "MessageOverride" has an empty uncommented value, it returns defaultValue;
            /// otherwise it formats the key for that property's object as hex. The CareerMessages
            /// property names must follow that pattern, for example
            /// WorkFromHomeHighestMessageOverride.
            /// </summary>
            private string AddMessage(string defaultValue, string customProp)
            {
                // The search runs on every call; nothing is cached between messages.
                var customMessages = CompoFinderUtil.GetFirstCompo(Compo.GetParentElement(),
                    CompoPlugReg.Get<CareerMessages>());
                if (customMessages == null)
                    return defaultValue;

                // The emptiness test uses GetUncommentedValue, while the key below is read with
                // PropGetter.GetObject. Both read the same property name.
                if (string.IsNullOrEmpty(ObjectProp.GetUncommentedValue(customMessages, customProp + "MessageOverride")))
                    return defaultValue;

                // The X format writes uppercase hex with no prefix or padding, so the 0x comes
                // from the format string. A key of 255 becomes 0xFF, and a key of 4096 becomes
                // 0x1000.
                var valueAsString = string.Format("0x{0:X}",
                            STBLManager.I.GetKey(PropGetter.GetObject(customMessages, customProp + "MessageOverride")));

                return valueAsString;
            }

            /// <summary>
            /// Writes the fields under career_messages. Tested notifications get lists of records
            /// with statistic thresholds, and single notifications get one text. Most texts go
            /// through AddMessage, so a CareerMessages component can override them by name; the
            /// rest are literal hex strings. BossCalling feeds two dialogs, and
            /// OvermaxNotificationTitle and PromotedNotificationTitle each feed two titles.
            /// </summary>
            private void TuneCareerMessages(CareerTypeData data)
            {
                TunableTuple messagesTuple = Tuning.Get<TunableTuple>("career_messages");

                // Switches the assignment summary notification to its tested variant and fills its
                // records list.
                TunableList careerMessageTuple = messagesTuple.Set<TunableVariant>("career_assignment_summary_notification", "tested").Get<TunableTuple>("tested").Get<TunableList>("records");
                
                // Records are appended on stat 99886 in falling threshold order: 60, 20, -20, -60,
                // then a fifth record with no test. A value of 30 fails the 60 test and meets the
                // 20, -20 and -60 tests. A value of -70 meets none of the four, and only the fifth
                // record has no test.
                TunableTuple careerMessageTuple1 = careerMessageTuple.Add<TunableTuple>();
                careerMessageTuple1.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeHighest, "WorkFromHomeHighest"));
                TunableTuple statistic = careerMessageTuple1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic.Set<TunableBasic>("stat", "99886");
                // value_threshold is chosen as the threshold variant, and comparison and value are
                // written on that inner tuple.
                TunableTuple valueThreshold = statistic.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold.Set<TunableBasic>("value", "60");
                
                TunableTuple careerMessageTuple2 = careerMessageTuple.Add<TunableTuple>();
                careerMessageTuple2.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeHigh, "WorkFromHomeHigh"));
                TunableTuple statistic1 = careerMessageTuple2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic1.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold1 = statistic1.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold1.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold1.Set<TunableBasic>("value", "20");
                
                TunableTuple careerMessageTuple3 = careerMessageTuple.Add<TunableTuple>();
                careerMessageTuple3.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeLow, "WorkFromHomeLow"));
                TunableTuple statistic2 = careerMessageTuple3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic2.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold2 = statistic2.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold2.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold2.Set<TunableBasic>("value", "-20");
                
                TunableTuple careerMessageTuple4 = careerMessageTuple.Add<TunableTuple>();
                careerMessageTuple4.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeLower, "WorkFromHomeLower"));
                TunableTuple statistic3 = careerMessageTuple4.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic3.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold3 = statistic3.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold3.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold3.Set<TunableBasic>("value", "-60");
                
                // The last record gets no test entry.
                TunableTuple careerMessageTuple5 = careerMessageTuple.Add<TunableTuple>();
                careerMessageTuple5.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeLowest, "WorkFromHomeLowest"));
                
                // The daily end records mirror the summary records, with the same stat, the same
                // thresholds 60, 20, -20 and -60 and a final untested record, but they use the
                // ReturnHome texts.
                TunableList careerMessageTuple6 = messagesTuple.Set<TunableVariant>("career_daily_end_notification", "tested").Get<TunableTuple>("tested").Get<TunableList>("records");
                TunableTuple careerMessageTuple6Item = careerMessageTuple6.Add<TunableTuple>();
                careerMessageTuple6Item.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ReturnHomeHighest, "ReturnHomeHighest"));
                TunableTuple statistic6 = careerMessageTuple6Item.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic6.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold6 = statistic6.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold6.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold6.Set<TunableBasic>("value", "60");
                
                TunableTuple careerMessageTuple7 = careerMessageTuple6.Add<TunableTuple>();
                careerMessageTuple7.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ReturnHomeHigh, "ReturnHomeHigh"));
                TunableTuple statistic7 = careerMessageTuple7.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic7.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold7 = statistic7.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold7.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold7.Set<TunableBasic>("value", "20");
                
                TunableTuple careerMessageTuple8 = careerMessageTuple6.Add<TunableTuple>();
                careerMessageTuple8.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ReturnHomeMedium, "ReturnHomeMedium"));
                TunableTuple statistic8 = careerMessageTuple8.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic8.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold8 = statistic8.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold8.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold8.Set<TunableBasic>("value", "-20");
                
                TunableTuple careerMessageTuple9 = careerMessageTuple6.Add<TunableTuple>();
                careerMessageTuple9.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ReturnHomeLow, "ReturnHomeLow"));
                TunableTuple statistic9 = careerMessageTuple9.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("statistic").Get<TunableTuple>("statistic");
                statistic9.Set<TunableBasic>("stat", "99886");
                TunableTuple valueThreshold9 = statistic9.Set<TunableVariant>("threshold", "value_threshold").Get<TunableTuple>("value_threshold");
                valueThreshold9.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                valueThreshold9.Set<TunableBasic>("value", "-60");
                
                TunableTuple careerMessageTuple10 = careerMessageTuple6.Add<TunableTuple>();
                careerMessageTuple10.Get<TunableTuple>("item").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ReturnHomeLowest, "ReturnHomeLowest"));

                
                // The daily start notification is a single text, not tested records.
                messagesTuple.Get<TunableTuple>("career_daily_start_notification").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.OffToWork, "OffToWork"));
                
                // Called between the start and early-warning notifications. It writes only
                // career_early_warning_alarm, so its position affects no other node.
                TuneUpdatedWorkFromHomeText(messagesTuple, data);
                
                messagesTuple.Get<TunableTuple>("career_early_warning_notification").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkAboutToStart, "WorkAboutToStart"));
                
                // A literal text key that CareerMessages cannot override.
                messagesTuple.Get<TunableTuple>("career_event_confirmation_dialog").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0xE0D6C9");
                // The end warning's text can be overridden, and its urgency is set to URGENT.
                TunableTuple careerEventEndWarning = messagesTuple.Set<TunableVariant>("career_event_end_warning", "enabled").Get<TunableTuple>("enabled").Get<TunableTuple>("notification");
                careerEventEndWarning.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.ActiveWorkDayAboutToEnd, "ActiveWorkDayAboutToEnd"));
                careerEventEndWarning.Set<TunableEnum>("urgency", "URGENT");
                // The missing work and performance warning dialogs are built the same way: an
                // affordance id, the same icon resource key and title, the RING ring type and the
                // BossCalling text.
                TunableTuple careerMissingWork = messagesTuple.Set<TunableVariant>("career_missing_work", "enabled").Get<TunableTuple>("enabled");
                careerMissingWork.Set<TunableBasic>("affordance", "77302");
                TunableTuple careerMissingWorkTunableTuple = careerMissingWork.Get<TunableTuple>("dialog");
                // The icon goes through two variants, enabled and then resource_key, before the
                // key string is written as given.
                careerMissingWorkTunableTuple.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "resource_key").Get<TunableTuple>("resource_key").Set<TunableBasic>("key", "2f7d0004:00000000:617140672fa22f7b");
                careerMissingWorkTunableTuple.Set<TunableEnum>("phone_ring_type", "RING");
                careerMissingWorkTunableTuple.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.BossCalling, "BossCalling"));
                careerMissingWorkTunableTuple.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", "0x36795024");
                
                TunableTuple careerPerformanceWarning = messagesTuple.Get<TunableTuple>("career_performance_warning");
                careerPerformanceWarning.Set<TunableBasic>("affordance", "77301");
                TunableTuple careerPerformanceWarningTunableTuple = careerPerformanceWarning.Get<TunableTuple>("dialog");
                careerPerformanceWarningTunableTuple.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "resource_key").Get<TunableTuple>("resource_key").Set<TunableBasic>("key", "2f7d0004:00000000:617140672fa22f7b");
                careerPerformanceWarningTunableTuple.Set<TunableEnum>("phone_ring_type", "RING");
                careerPerformanceWarningTunableTuple.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.BossCalling, "BossCalling"));
                careerPerformanceWarningTunableTuple.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", "0x36795024");

                // LESS_OR_EQUAL with -50 means a value of -50 or below meets the threshold, while
                // -49 does not.
                TunableTuple careerPerformanceWarningThreshold = careerPerformanceWarning.Get<TunableTuple>("threshold");
                careerPerformanceWarningThreshold.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
                careerPerformanceWarningThreshold.Set<TunableBasic>("value", "-50");
                
                // Six keyed entries plus a bare WORK_FROM_HOME key, all with literal text keys;
                // none go through AddMessage.
                TunableList datTunableList = messagesTuple.Get<TunableList>("career_time_off_messages");
                
                TunableTuple cto1 = datTunableList.Add<TunableTuple>();
                cto1.Set<TunableEnum>("key", "FAKE_SICK");
                
                TunableTuple cto1v = cto1.Get<TunableTuple>("value");
                // The day-end notification is enabled as a single notification whose text is one
                // string.
                cto1v.Set<TunableVariant>("day_end_notification", "enabled").Set<TunableVariant>("enabled", "single").Get<TunableTuple>("single").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x3AFB8BE9");
                cto1v.Set<TunableBasic>("text", "0xE2103E00");
                cto1v.Set<TunableBasic>("tooltip", "0xE2103E00");
                
                TunableTuple cto2 = datTunableList.Add<TunableTuple>();
                cto2.Set<TunableEnum>("key", "FAMILY_LEAVE");
                
                TunableTuple cto2v = cto2.Get<TunableTuple>("value");
                cto2v.Set<TunableVariant>("day_end_notification", "enabled").Set<TunableVariant>("enabled", "single").Get<TunableTuple>("single").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0xE5C6E75");
                cto2v.Set<TunableBasic>("text", "0x9C5E2B38");
                cto2v.Set<TunableBasic>("tooltip", "0xD23FD32A");
                
                TunableTuple cto3 = datTunableList.Add<TunableTuple>();
                cto3.Set<TunableEnum>("key", "HOLIDAY");
                
                TunableTuple cto3v = cto3.Get<TunableTuple>("value");
                TunableTuple cto3snf = cto3v.Set<TunableVariant>("day_end_notification", "enabled").Set<TunableVariant>("enabled", "single").Get<TunableTuple>("single");
                // Only HOLIDAY adds a dialog option, DISABLE_CLOSE_BUTTON, to its day-end
                // notification.
                cto3snf.Get<TunableList>("dialog_options").Add<TunableEnum>("DISABLE_CLOSE_BUTTON");
                cto3snf.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0x69DC6A39");
                cto3v.Set<TunableBasic>("text", "0x99DDA42A");
                cto3v.Set<TunableBasic>("tooltip", "0xD48E9BB0");
                
                TunableTuple cto4 = datTunableList.Add<TunableTuple>();
                cto4.Set<TunableEnum>("key", "MISSING_WORK");
                
                TunableTuple cto4v = cto4.Get<TunableTuple>("value");
                // MISSING_WORK sets its day-end notification to the disabled variant.
                cto4v.Set<TunableVariant>("day_end_notification", "disabled");
                cto4v.Set<TunableBasic>("text", "0x6FC9D196");
                cto4v.Set<TunableBasic>("tooltip", "0x11C913F4");
                
                TunableTuple cto5 = datTunableList.Add<TunableTuple>();
                cto5.Set<TunableEnum>("key", "PTO");
                
                TunableTuple cto5v = cto5.Get<TunableTuple>("value");
                cto5v.Set<TunableVariant>("day_end_notification", "enabled").Set<TunableVariant>("enabled", "single").Get<TunableTuple>("single").Set<TunableVariant>("text", "single").Set<TunableBasic>("single", "0xA4361A49");
                cto5v.Set<TunableBasic>("text", "0x256650E9");
                cto5v.Set<TunableBasic>("tooltip", "0xC7BF8E69");
                
                TunableTuple cto6 = datTunableList.Add<TunableTuple>();
                cto6.Set<TunableEnum>("key", "SICK");
                
                // SICK sets text and tooltip but writes no day_end_notification. It uses the same
                // key as FAKE_SICK for both.
                TunableTuple cto6v = cto6.Get<TunableTuple>("value");
                cto6v.Set<TunableBasic>("text", "0xE2103E00");
                cto6v.Set<TunableBasic>("tooltip", "0xE2103E00");
                
                // Only the key is written; nothing is set on this entry's value tuple.
                datTunableList.Add<TunableTuple>().Set<TunableEnum>("key", "WORK_FROM_HOME");

                
                // The demote, fire, join, overmax, promote and quit notifications each take an
                // overridable text and title. Join is the only one reached through an enabled
                // variant.
                TunableTuple demoteMsg = messagesTuple.Get<TunableTuple>("demote_career_notification");
                demoteMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.DemotedNotification, "DemotedNotification"));
                demoteMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.DemotedNotificationTitle, "DemotedNotificationTitle"));

                TunableTuple fireMsg = messagesTuple.Get<TunableTuple>("fire_career_notification");
                fireMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.FiredNotification, "FiredNotification"));
                fireMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.FiredNotificationTitle, "FiredNotificationTitle"));
                
                
                TunableTuple joinMsg = messagesTuple.Set<TunableVariant>("join_career_notification", "enabled").Get<TunableTuple>("enabled");
                joinMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.JoinedNotification, "JoinedNotification"));
                joinMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.JoinedNotificationTitle, "JoinedNotificationTitle"));

                TunableTuple overmaxMsg = messagesTuple.Get<TunableTuple>("overmax_notification");
                overmaxMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.OvermaxNotification, "OvermaxNotification"));
                overmaxMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.OvermaxNotificationTitle, "OvermaxNotificationTitle"));

                // The rewardless overmax notification reuses OvermaxNotificationTitle, so one
                // override sets both overmax titles.
                TunableTuple overmaxNoOkMsg = messagesTuple.Get<TunableTuple>("overmax_rewardless_notification");
                overmaxNoOkMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.OvermaxNotificationRewardless, "OvermaxNotificationRewardless"));
                overmaxNoOkMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.OvermaxNotificationTitle, "OvermaxNotificationTitle"));

                TunableTuple promoteMsg = messagesTuple.Get<TunableTuple>("promote_career_notification");
                promoteMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.PromotedNotification, "PromotedNotification"));
                promoteMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.PromotedNotificationTitle, "PromotedNotificationTitle"));

                // The rewardless promotion notification reuses PromotedNotificationTitle, so one
                // override sets both promotion titles.
                TunableTuple promoteNoOkMsg = messagesTuple.Get<TunableTuple>("promote_career_rewardless_notification");
                promoteNoOkMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.PromotedNotificationRewardless, "PromotedNotificationRewardless"));
                promoteNoOkMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.PromotedNotificationTitle, "PromotedNotificationTitle"));
                // A literal text that CareerMessages cannot override.
                messagesTuple.Set<TunableBasic>("pto_gained_text", "0xC7D41BCE");
                
                TunableTuple quitMsg = messagesTuple.Get<TunableTuple>("quit_career_notification");
                // Only the quit notification gets an audio sting; its resource key string is
                // written as given.
                quitMsg.Set<TunableVariant>("audio_sting", "enabled").Get<TunableTuple>("enabled").Set<TunableBasic>("audio", "39b2aa4a:00000000:949d002e3e205221");
                quitMsg.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.QuitNotification, "QuitNotification"));
                quitMsg.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", AddMessage(data.QuitNotificationTitle, "QuitNotificationTitle"));
                

                // In the leave-confirmation dialog, the text and cancel text can be overridden
                // through SituationLeaveNotification and MissWork. The ok text and the PTO button
                // text on the outer tuple are literals.
                TunableTuple stxp = messagesTuple.Get<TunableTuple>("situation_leave_confirmation");
                TunableTuple stxpd = stxp.Get<TunableTuple>("dialog");
                stxpd.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.SituationLeaveNotification, "SituationLeaveNotification"));
                stxpd.Set<TunableBasic>("text_cancel", AddMessage(data.MissWork, "MissWork"));
                stxpd.Set<TunableBasic>("text_ok", "0x5C71E97E");
                stxp.Set<TunableBasic>("take_pto_button_text", "0xA0C11A0D");
            }

            /// <summary>
            /// Switches career_early_warning_alarm to enabled and fills it with a literal
            /// call-in-sick text, a dialog with overridable text and a timeout of 55, and three
            /// overridable button texts. Called only from TuneCareerMessages, which passes in its
            /// messagesTuple and data.
            /// </summary>
            private void TuneUpdatedWorkFromHomeText(TunableTuple messagesTuple, CareerTypeData data)
            {
                TunableTuple wfhm = messagesTuple.Set<TunableVariant>("career_early_warning_alarm", "enabled").Get<TunableTuple>("enabled");
                wfhm.Set<TunableBasic>("call_in_sick_text", "0x9291A330");
                TunableTuple dialog = wfhm.Get<TunableTuple>("dialog");
                dialog.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", AddMessage(data.WorkFromHomeInOneHour, "WorkFromHomeInOneHour"));
                // The timeout is stored as the string 55 under an enabled variant.
                dialog.Set<TunableVariant>("timeout_duration", "enabled").Set<TunableBasic>("enabled", "55");
                wfhm.Set<TunableBasic>("go_to_work_text", AddMessage(data.GoToWork, "GoToWork"));
                wfhm.Set<TunableBasic>("take_pto_text", AddMessage(data.TakePaidTimeOff, "TakePaidTimeOff"));
                wfhm.Set<TunableBasic>("work_from_home_text", AddMessage(data.WorkFromHome, "WorkFromHome"));
            }
        }
    }
}
