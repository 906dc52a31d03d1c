/*
 * Adds a group-joinable interaction to a super interaction element and generates a companion
 * listen interaction that other Sims use to join it. OnSetup declares the editable properties
 * under string keys. OnBuild reads those properties to create and fill the "ListenInteraction"
 * element. OnExport writes a fixed block of tuning values into the super interaction and links the
 * invite and join entries to that element and to the two name properties. The keys in OnSetup must
 * match the ones OnBuild and OnExport read, or those reads will not find the intended values.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Balloons;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Shared.BasicContent;
using StandardContent.Interactions.Super.Statistics;
using StandardContent.PythonScripts;
using System.Collections.Generic;

namespace StandardContent.Interactions.Super.Outcomes
{
    /// <summary>
    /// The attribute ties this component to SuperInteraction elements, which is the element type
    /// whose tuning OnExport fills.
    /// </summary>
    [AcceptedByElement(typeof(SuperInteraction))]
    public class PodiumInteraction : StandardCompoPlug, IExportableTuningCompo {
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "■ Super Interaction Types";
        public override string Label { get; } = "Podium Interaction";
        /// <summary>
        /// Writes every value as a string, including numbers and booleans, straight into args.Tun.
        /// Each list field is extended with Add, so the entries appear in the order of the calls
        /// below.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter) {
            // The shared generator is registered with the current script manager and then given
            // this interaction's tuning key. The key comes from the parent element's plug, and the
            // cast throws InvalidCastException if that plug is not a TuningPlug.
            PythonScriptManager.Current.AddGenerator(AddInteractionToObjectScript.I);
            Element element = args.Compo.GetParentElement();
            TuningPlug tuningPlug = (TuningPlug)element.Plug;
            AddInteractionToObjectScript.I.AddInteraction(new List<ulong>(){
            136712
            }, tuningPlug.GetTuningInstanceKey(element));
            // Adds two separate constraint groups to _constraints, each with one HUMAN-keyed
            // entry. The first sets the cone variant's angle, max_radius and offset; the second
            // selects the facing variant and sets no further fields.
            var constraintList = args.Tun.Get<TunableList>("_constraints");
            var tuningPart = constraintList.Add<TunableTuple>().Get<TunableList>("constraints").Add<TunableTuple>();
            tuningPart.Set<TunableEnum>("key", "HUMAN");
            var coneTuple = tuningPart.Set<TunableVariant>("value", "cone").Get<TunableTuple>("cone");
            coneTuple.Set<TunableBasic>("angle", "90");
            coneTuple.Set<TunableBasic>("max_radius", "-2");
            coneTuple.Set<TunableBasic>("offset", "0");
            var tuningPart2 = constraintList.Add<TunableTuple>().Get<TunableList>("constraints").Add<TunableTuple>();
            tuningPart2.Set<TunableEnum>("key", "HUMAN");
            tuningPart2.Set<TunableVariant>("value", "facing");
            // The icon comes from the participant variant, with Object as its only participant
            // type.
            args.Tun.Set<TunableVariant>("_icon", "participant").Get<TunableTuple>("participant").Get<TunableList>("participant_type").Add<TunableEnum>("Object");
            // Builds the party size weight curve as (x, y) points in this order: (unset, 100), (1,
            // 100), (2, 50), (3, 0), (4, unset). The first point gives only y and the last gives
            // only x, so each leaves its other field at its default.
            var listy = args.Tun.Get<TunableList>("_party_size_weight_tuning");
            listy.Add<TunableTuple>().Set<TunableBasic>("y", "100");
            var tup2 = listy.Add<TunableTuple>();
            tup2.Set<TunableBasic>("x", "1");
            tup2.Set<TunableBasic>("y", "100");
            var tup3 = listy.Add<TunableTuple>();
            tup3.Set<TunableBasic>("x", "2");
            tup3.Set<TunableBasic>("y", "50");
            var tup4 = listy.Add<TunableTuple>();
            tup4.Set<TunableBasic>("x", "3");
            tup4.Set<TunableBasic>("y", "0");
            listy.Add<TunableTuple>().Set<TunableBasic>("x", "4");
            args.Tun.Set<TunableVariant>("_saveable", "enabled");
            args.Tun.Set<TunableBasic>("_social_group_type", "137142");
            args.Tun.Set<TunableBasic>("allowed_to_combine", "False");
            // The stat id set here, 16699, is also used later in skill_loot_data and in the first
            // dynamic_skill operation.
            args.Tun.Set<TunableVariant>("animation_stat", "enabled").Get<TunableTuple>("enabled").Set<TunableVariant>("stat", "single").Get<TunableTuple>("single").Set<TunableBasic>("item", "16699");
            args.Tun.Set<TunableBasic>("attention_cost", "0");
            var tun = args.Tun;
            // basic_extras receives three entries in order: a loot entry with one loot id, a buff
            // that sets only buff_type, and a second buff built up over the following lines.
            var list92 = tun.Get<TunableList>("basic_extras");
            var tuningPart92 = list92.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
            var list93 = tuningPart92.Get<TunableList>("loot_list");
            list93.Add<TunableBasic>("162659");
            list92.Add<TunableVariant>("buff").Get<TunableTuple>("buff").Get<TunableTuple>("buff_type").Set<TunableBasic>("buff_type", "129126");
            // The second buff also sets an enabled buff_reason, which the first buff does not
            // have.
            var tuningPart93 = list92.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
            var tuningPart94 = tuningPart93.Get<TunableTuple>("buff_type");
            var tuningPart97 = tuningPart94.Set<TunableVariant>("buff_reason", "enabled");
            var tuningPart95 = tuningPart97.Set<TunableBasic>("enabled", "0x9C09275F");
            tuningPart94.Set<TunableBasic>("buff_type", "125555");
            // The second buff applies to three subjects: the actor, the social group's Sims and
            // the target Sim.
            var list94 = tuningPart93.Get<TunableList>("subject");
            list94.Add<TunableEnum>("Actor");
            list94.Add<TunableEnum>("SocialGroupSims");
            list94.Add<TunableEnum>("TargetSim");
            // tests is a list of lists. Here it holds one inner list containing a single
            // social_group test whose threshold is enabled with value 3.
            var buffListPart = tuningPart93.Get<TunableList>("tests").Add<TunableList>();
            buffListPart.Add<TunableVariant>("social_group").Get<TunableTuple>("social_group").Set<TunableVariant>("threshold", "enabled").Get<TunableTuple>("enabled").Set<TunableBasic>("value", "3");
            // Adds one reservation subject whose reserve_type is reserve_and_lock_all_parts.
            args.Tun.Set<TunableVariant>("basic_reserve_object", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("subject_list").Add<TunableTuple>().Set<TunableVariant>("reserve_type", "reserve_and_lock_all_parts");
            args.Tun.Set<TunableVariant>("idle_animation", "enabled").Get<TunableTuple>("enabled").Set<TunableBasic>("factory", "11570");
            args.Tun.Set<TunableBasic>("ignore_group_socials", "False");
            // Seven category tags are added. Their order follows the Add calls, with duplicates
            // allowed by the list.
            var list95 = args.Tun.Get<TunableList>("interaction_category_tags");
            list95.Add<TunableEnum>("Interaction_SocialSuper");
            list95.Add<TunableEnum>("Interaction_Super");
            list95.Add<TunableEnum>("Interaction_All");
            list95.Add<TunableEnum>("Interaction_SocialAll");
            list95.Add<TunableEnum>("Interaction_Skill_Charisma");
            list95.Add<TunableEnum>("Interaction_Skill_Child_Social");
            list95.Add<TunableEnum>("Interaction_Social_Contagious");
            args.Tun.Set<TunableBasic>("invite_in_after_interaction", "True");
            // The listen animation reuses the same factory id as idle_animation above.
            args.Tun.Get<TunableTuple>("listen_animation").Set<TunableBasic>("factory", "11570");
            args.Tun.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "True");
            args.Tun.Set<TunableBasic>("relationship_scoring", "True");
            args.Tun.Set<TunableEnum>("scoring_priority", "NORMAL");
            // Affinity scoring gets two my_scoring entries and two my_tags. The first entry is
            // relationship_based with negate_tag True against the Sleeping running tag; the second
            // avoids Very_Loud. The interaction's own tags are Loud and Chat.
            var tuningPart105 = args.Tun.Set<TunableVariant>("sim_affinity_posture_scoring_data", "enabled").Get<TunableTuple>("enabled");
            var list96 = tuningPart105.Get<TunableList>("my_scoring");
            var tuningPart106 = list96.Add<TunableTuple>();
            var tuningPart107 = tuningPart106.Set<TunableVariant>("affinity_strategy", "relationship_based");
            tuningPart106.Set<TunableBasic>("negate_tag", "True");
            tuningPart106.Set<TunableEnum>("running_interaction_tag", "Sleeping");
            var tuningPart108 = list96.Add<TunableTuple>();
            tuningPart108.Set<TunableVariant>("affinity_strategy", "avoid");
            tuningPart108.Set<TunableEnum>("running_interaction_tag", "Very_Loud");
            var list97 = tuningPart105.Get<TunableList>("my_tags");
            list97.Add<TunableEnum>("Loud");
            list97.Add<TunableEnum>("Chat");
            var tuningPart109 = args.Tun.Get<TunableTuple>("skill_loot_data");
            tuningPart109.Set<TunableEnum>("effectiveness", "Tiny");
            tuningPart109.Set<TunableBasic>("stat", "16699");
            args.Tun.Set<TunableBasic>("subaction_selection_weight", "1");
            // Uses the literal compatibility variant with default_inclusion set to exclude_all.
            args.Tun.Set<TunableVariant>("super_affordance_compatibility", "literal").Get<TunableTuple>("literal").Set<TunableVariant>("default_inclusion", "exclude_all");
            args.Tun.Set<TunableEnum>("target_type", "TARGET");
            // Adds two sim_info global tests. The first is checked against TargetSim; the second
            // against Actor, which additionally switches ages to the specified variant.
            var tuningPart56 = args.Tun.Get<TunableList>("test_globals");
            var tuningPart57 = tuningPart56.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
            tuningPart57.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified").Get<TunableList>("species").Add<TunableEnum>("");
            var tuningPart58 = tuningPart57.Set<TunableEnum>("who", "TargetSim");
            var tuningPart59 = tuningPart56.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
            tuningPart59.Set<TunableVariant>("ages", "specified");
            tuningPart59.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified").Get<TunableList>("species").Add<TunableEnum>("");
            var tuningPart60 = tuningPart59.Set<TunableEnum>("who", "Actor");
            args.Tun.Set<TunableBasic>("time_overhead", "30");
            // Adds a single joinable entry that links this interaction to the generated listen
            // interaction. Its invite label comes from InviteInteractionName, its custom join
            // affordance from the ListenInteraction reference, and its join label from
            // ListenInteractionName. The entry targets Actor and sets link_joinable.
            var tuningPart61 = args.Tun.Get<TunableList>("joinable").Add<TunableTuple>();
            var tuningPart62 = tuningPart61.Set<TunableVariant>("invite_available", "enabled");
            var tuningPart63 = tuningPart62.Get<TunableTuple>("enabled").Set<TunableVariant>("loc_custom_invite_name", "enabled");
            var tuningPart64 = tuningPart63.Set<TunableBasic>("enabled", args.Compo.GetObject("InviteInteractionName", true));
            var tuningPart65 = tuningPart61.Set<TunableVariant>("join_affordance", "affordance").Get<TunableTuple>("affordance").Set<TunableVariant>("value", "custom");
            var tuningPart66 = tuningPart65.Set<TunableBasic>("custom", args.Compo.GetObject("ListenInteraction", true));
            var tuningPart67 = tuningPart61.Set<TunableVariant>("join_available", "enabled").Get<TunableTuple>("enabled").Set<TunableVariant>("loc_custom_join_name", "enabled");
            var tuningPart68 = tuningPart67.Set<TunableBasic>("enabled", args.Compo.GetObject("ListenInteractionName", true));
            var tuningPart69 = tuningPart61.Set<TunableEnum>("join_target", "Actor");
            var tuningPart70 = tuningPart61.Set<TunableBasic>("link_joinable", "True");
            // Selects flexible_length basic content. Its periodic stat change runs two
            // dynamic_skill operations, both SmallPeriodic, one for stat 16699 and one for stat
            // 16721, and its conditional actions use one list reference.
            var tuningPart98 = args.Tun.Set<TunableVariant>("basic_content", "flexible_length");
            var unableList = tuningPart98.Get<TunableTuple>("flexible_length").Set<TunableVariant>("periodic_stat_change", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("operations");
            var tuningPart99 = unableList.Add<TunableVariant>("dynamic_skill").Get<TunableTuple>("dynamic_skill").Get<TunableTuple>("skill_loot_data_override");
            var tuningPart100 = tuningPart99.Set<TunableEnum>("effectiveness", "SmallPeriodic");
            var tuningPart101 = tuningPart99.Set<TunableBasic>("stat", "16699");
            var tuningPart102 = unableList.Add<TunableVariant>("dynamic_skill").Get<TunableTuple>("dynamic_skill").Get<TunableTuple>("skill_loot_data_override");
            tuningPart102.Set<TunableEnum>("effectiveness", "SmallPeriodic");
            var tuningPart103 = tuningPart102.Set<TunableBasic>("stat", "16721");
            var tuningPart104 = tuningPart98.Get<TunableTuple>("flexible_length").Get<TunableList>("conditional_actions").Add<TunableVariant>("list_reference");
            tuningPart104.Set<TunableBasic>("list_reference", "40705");
        }
        /// <summary>
        /// Declares the properties shown in the editor. The two text names start with default
        /// labels. ListenInteraction is a reference restricted to SuperInteraction.
        /// ListenAnimations is a list of animation values, and both skill references default to
        /// input references with the Skill preset directory.
        /// </summary>
        protected override void OnSetup (PropSchema schema) {
            schema.Add("ListenInteractionName",new TextPlug("Listen (Join) Interaction Name"){DefaultValue="Listen to Lecture"});
            schema.Add("InviteInteractionName",new TextPlug("Invite Interaction Name"){DefaultValue="Invite to Listen to Lecture"});
            schema.Add(new RefSchemaItemCreator("ListenInteraction",typeof(SuperInteraction)){ Label="Listen Interaction"});
            schema.Add("ListenAnimations",ListPlug.Create(typeof(LoopingAnimations.AnimationValue),typeof(Animation)));
            schema.Add(new RefSchemaItemCreator("ListenBalloonCategory",typeof(BalloonCategory)));
            schema.Add(new RefSchemaItemCreator("ListenSkill"){ DefaultType=RefTypes.Input,PresetDir="Skill"});
            schema.Add(new RefSchemaItemCreator("ListenChildSkill"){ DefaultType=RefTypes.Input,PresetDir="Skill"});
        }
        /// <summary>
        /// Generates the element stored under the "ListenInteraction" key, which is the same key
        /// OnExport reads for the join affordance.
        /// </summary>
        protected override void OnBuild(Component compo, object parameter) {
            compo.GenerateElement("ListenInteraction",(element,prop)=>{
                // The generated element gets a PodiumListenInteraction component and an
                // InteractionName component whose Name is copied from ListenInteractionName.
                element.GetUnownedCompo(false, CompoPlugReg.Get<PodiumListenInteraction>());
                element.GetUnownedCompo(false, CompoPlugReg.Get<InteractionName>()).SetGenValue("Name", compo.GetObject("ListenInteractionName", true));
                // The looping animation component takes the chosen balloon category and is marked
                // as timed. Each ListenAnimations entry's Value is then appended to its Animations
                // collection, passed as both the first and second value argument.
                var compo0 = element.GetUnownedCompo(true, CompoPlugReg.Get<LoopingAnimations>());
                compo0.SetGenValue("BalloonCategory",compo.GetObject("ListenBalloonCategory",true));
                compo0.SetGenValue("IsTimed",true);
                foreach(var compo1 in compo.GetComposInCollection("ListenAnimations",true)){
                    compo0.AddToCollection("Animations",compo1.GetObject("Value",true),compo1.GetObject("Value",true),null, false,"Value");
                }
                // A skill gain component is added only when GetSingleExportString returns non-null
                // for the chosen listen skill. The skill object is passed to GetOwnedCompo and is
                // also set as the component's Skill.
                if(RefPlug.GetSingleExportString(compo.GetObject("ListenSkill",true))!=null)
                element.GetOwnedCompo(compo.GetObject("ListenSkill",true),CompoPlugReg.Get<InteractionSkillGain>(),false).SetGenValue("Skill", compo.GetObject("ListenSkill",true));
                // The child skill is checked the same way on its own, so neither, one or both
                // skill gain components may be added.
                if(RefPlug.GetSingleExportString(compo.GetObject("ListenChildSkill",true))!=null)
                element.GetOwnedCompo(compo.GetObject("ListenChildSkill",true),CompoPlugReg.Get<InteractionSkillGain>(),false).SetGenValue("Skill", compo.GetObject("ListenChildSkill",true));
            });
        }
    }
}
