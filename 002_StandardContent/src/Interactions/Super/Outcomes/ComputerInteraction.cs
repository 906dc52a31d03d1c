/*
 * Defines a component that super interaction elements accept, with a single AutoAdd toggle, and on
 * export fills the element's tuning with a fixed set of computer-use values. OnSetup builds the
 * schema. OnExport later reads the toggle back from the component being exported. When the toggle
 * is on, export registers a shared Python script generator with the current script manager and
 * gives it this element's tuning instance key along with a fixed key list. All the tuning writes
 * after that branch run whatever the toggle holds, so every export produces the same template.
 */
using System.Collections.Generic;

using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Interactions.Super.Outcomes {

   /// <summary>
   /// The attribute ties this component to SuperInteraction elements.
   /// </summary>
   [AcceptedByElement( typeof( SuperInteraction ) )]
   public class ComputerInteraction : StandardCompoPlug, Constructor.Interfaces.IExportableTuningCompo {
      public override string GroupLabel { get; } = "■ Super Interaction Types";
      public override string Label { get; } = "Computer Interaction";
      public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

      protected override void OnSetup( PropSchema schema ) {
         // The key "AutoAdd" must stay identical to the one OnExport reads. DefaultValue true
         // makes newly added components opt in to auto-adding.
         schema.Add( "AutoAdd", new BooleanPlug( "Auto Add Interaction to Computers" ) { DefaultValue = true } );
      }

      public void OnExport( ExportScriptParams args, object parameter ) {
         // The value is read from the exported component's stored data, not from this plug
         // instance, so each component's own setting decides the branch.
         if ( args.Compo.GetValueAsBool( "AutoAdd" ) ) {
            // The generator is the shared instance exposed as I. It is added to the current
            // manager before any interaction is queued on it.
            PythonScriptManager.Current.AddGenerator( PythonScripts.AddInteractionToObjectScript.I );
            Element e = args.Compo.GetParentElement();
            // This is a direct cast, so a parent element whose plug is not a TuningPlug makes it
            // throw InvalidCastException and ends this export.
            TuningPlug tuningPlug = ( TuningPlug )e.Plug;
            // Pairs a fixed list of fifteen keys with this element's tuning instance key, which
            // the plug derives from the element itself.
            PythonScripts.AddInteractionToObjectScript.I.AddInteraction( new List<ulong>() { 14845, 112485, 34680, 40340, 34682, 211714, 202931, 202932, 34684, 34679, 216358, 34678, 36369, 36370, 77507 }, tuningPlug.GetTuningInstanceKey( e ) );
         }
         // From here on, nothing depends on AutoAdd. In each chain, Set on a variant chooses the
         // named option, and Get then fetches the child named after that option, which is why each
         // option string appears twice.
         TuningPart tun = args.Tun;
         tun.Set<TunableVariant>( "_affordance_key_override_for_autonomy", "enabled", ( bool? )null ).Set<TunableBasic>( "enabled", "Computer_Fun" );
         tun.Set<TunableVariant>( "_icon", "participant", ( bool? )null ).Get<TunableTuple>( "participant" ).Get<TunableList>( "participant_type" ).Add<TunableEnum>( "Object" );
         tun.Set<TunableVariant>( "_saveable", "enabled", ( bool? )null );
         tun.Get<TunableList>( "_static_commodities" ).Add<TunableTuple>().Set<TunableBasic>( "static_commodity", "27767" );
         tun.Get<TunableList>( "appropriateness_tags" ).Add<TunableEnum>( "Appropriateness_Computer" );
         tun.Set<TunableBasic>( "attention_cost", "0.75" );
         tun.Set<TunableVariant>( "autonomy_preference", "enabled", ( bool? )null ).Set<TunableVariant>( "enabled", "use_preference", ( bool? )null ).Get<TunableTuple>( "use_preference" ).Get<TunableTuple>( "preference" ).Set<TunableEnum>( "tag", "Computer" );
         // tunableTuple_owner holds the flexible_length content. Conditional actions, staging
         // content, the periodic stat change and start_autonomous_inertial are all written beneath
         // it.
         TunableTuple tunableTuple_owner = tun.Set<TunableVariant>( "basic_content", "flexible_length", ( bool? )null ).Get<TunableTuple>( "flexible_length" );
         // Four list references are appended in a fixed order.
         TunableList tunableList = tunableTuple_owner.Get<TunableList>( "conditional_actions" );
         tunableList.Add<TunableVariant>( "list_reference" ).Set<TunableBasic>( "list_reference", "40705" );
         tunableList.Add<TunableVariant>( "list_reference" ).Set<TunableBasic>( "list_reference", "39200" );
         tunableList.Add<TunableVariant>( "list_reference" ).Set<TunableBasic>( "list_reference", "40702" );
         tunableList.Add<TunableVariant>( "list_reference" ).Set<TunableBasic>( "list_reference", "40144" );
         // Three affordance links go under staging_content's content_set.
         TunableList tunableList2 = tunableTuple_owner.Set<TunableVariant>( "content", "staging_content", ( bool? )null ).Get<TunableTuple>( "staging_content" ).Get<TunableTuple>( "content_set" ).Get<TunableList>( "affordance_links" );
         tunableList2.Add<TunableBasic>( "99858" );
         tunableList2.Add<TunableBasic>( "13189" );
         tunableList2.Add<TunableBasic>( "13188" );
         // The periodic stat change is enabled here, and trigger_gain_on_start is set to False
         // near the end of this block.
         TunableTuple tunableTuple2 = tunableTuple_owner.Set<TunableVariant>( "periodic_stat_change", "enabled", ( bool? )null ).Get<TunableTuple>( "enabled" );
         // operation_actions gets two actions and an alarm_interval of 1.
         TunableTuple tunableTuple3 = tunableTuple2.Get<TunableTuple>( "operation_actions" );
         TunableList tunableList3 = tunableTuple3.Get<TunableList>( "actions" );
         tunableList3.Add<TunableBasic>( "104297" );
         tunableList3.Add<TunableBasic>( "108526" );
         tunableTuple3.Set<TunableBasic>( "alarm_interval", "1" );
         TunableList tunableList4 = tunableTuple2.Get<TunableList>( "operations" );
         // There are three statistic changes. The first adds 0.39 to one stat with no other fields
         // set.
         TunableTuple tunableTuple4 = tunableList4.Add<TunableVariant>( "statistic_change" ).Get<TunableTuple>( "statistic_change" );
         tunableTuple4.Set<TunableBasic>( "amount", "0.39" );
         tunableTuple4.Set<TunableBasic>( "stat", "16655" );
         // The second and third changes form a matched pair of -10 and +10 on two different stats.
         // Both are advertised, apply to the Actor and set exclusive_to_owning_si.
         TunableTuple tunableTuple5 = tunableList4.Add<TunableVariant>( "statistic_change" ).Get<TunableTuple>( "statistic_change" );
         tunableTuple5.Set<TunableBasic>( "advertise", "True" );
         tunableTuple5.Set<TunableBasic>( "amount", "-10" );
         tunableTuple5.Set<TunableBasic>( "exclusive_to_owning_si", "True" );
         tunableTuple5.Set<TunableBasic>( "stat", "38437" );
         tunableTuple5.Get<TunableList>( "subject" ).Add<TunableEnum>( "Actor" );
         tunableTuple5.Get<TunableList>( "tests" );
         tunableTuple5.Set<TunableVariant>( "text", "use_default" );
         TunableTuple tunableTuple6 = tunableList4.Add<TunableVariant>( "statistic_change" ).Get<TunableTuple>( "statistic_change" );
         tunableTuple6.Set<TunableBasic>( "advertise", "True" );
         tunableTuple6.Set<TunableBasic>( "amount", "10" );
         tunableTuple6.Set<TunableBasic>( "exclusive_to_owning_si", "True" );
         tunableTuple6.Set<TunableBasic>( "stat", "38440" );
         tunableTuple6.Get<TunableList>( "subject" ).Add<TunableEnum>( "Actor" );
         tunableTuple6.Get<TunableList>( "tests" );
         tunableTuple6.Set<TunableVariant>( "text", "use_default" );
         tunableTuple2.Set<TunableBasic>( "trigger_gain_on_start", "False" );
         tunableTuple_owner.Set<TunableBasic>( "start_autonomous_inertial", "True" );
         // basic_extras receives two state changes.
         TunableList tunableList5 = tun.Get<TunableList>( "basic_extras" );
         // The first state change applies its value immediately.
         TunableTuple tunableTuple7 = tunableList5.Add<TunableVariant>( "state_change" ).Get<TunableTuple>( "state_change" );
         tunableTuple7.Set<TunableVariant>( "new_value", "single_value", ( bool? )null ).Get<TunableTuple>( "single_value" ).Set<TunableBasic>( "new_value", "15103" );
         tunableTuple7.Set<TunableVariant>( "timing", "immediately" );
         // The second state change is timed at_end with criticality OnCancelOrException.
         TunableTuple tunableTuple8 = tunableList5.Add<TunableVariant>( "state_change" ).Get<TunableTuple>( "state_change" );
         tunableTuple8.Set<TunableVariant>( "new_value", "single_value", ( bool? )null ).Get<TunableTuple>( "single_value" ).Set<TunableBasic>( "new_value", "15106" );
         tunableTuple8.Set<TunableVariant>( "timing", "at_end", ( bool? )null ).Get<TunableTuple>( "at_end" ).Set<TunableEnum>( "criticality", "OnCancelOrException" );
         tun.Set<TunableVariant>( "canonical_animation", "enabled", ( bool? )null ).Get<TunableTuple>( "enabled" ).Set<TunableBasic>( "factory", "31395" );
         tun.Set<TunableBasic>( "category", "" );
         tun.Set<TunableVariant>( "content_score", "disabled", ( bool? )null );
         tun.Set<TunableBasic>( "disallow_as_mixer_target", "True" );
         // Two participant tokens are added in list order: Actor first, then Object.
         TunableList tunableList6 = tun.Get<TunableTuple>( "display_name_text_tokens" ).Get<TunableList>( "tokens" );
         tunableList6.Add<TunableVariant>( "participant_type" ).Get<TunableTuple>( "participant_type" ).Set<TunableVariant>( "objects", "from_participant", ( bool? )null ).Get<TunableTuple>( "from_participant" ).Set<TunableEnum>( "participant", "Actor" );
         tunableList6.Add<TunableVariant>( "participant_type" ).Get<TunableTuple>( "participant_type" ).Set<TunableVariant>( "objects", "from_participant", ( bool? )null ).Get<TunableTuple>( "from_participant" ).Set<TunableEnum>( "participant", "Object" );
         // Four category tags are appended, ending with Interaction_All.
         TunableList tunableList7 = tun.Get<TunableList>( "interaction_category_tags" );
         tunableList7.Add<TunableEnum>( "Interaction_Computer" );
         tunableList7.Add<TunableEnum>( "Interaction_BrowseResearch" );
         tunableList7.Add<TunableEnum>( "Interaction_Super" );
         tunableList7.Add<TunableEnum>( "Interaction_All" );
         tun.Set<TunableBasic>( "pie_menu_priority", "3" );
         // The progress bar is explicitly disabled.
         tun.Get<TunableTuple>( "progress_bar_enabled" ).Set<TunableBasic>( "bar_enabled", "False" );
         // tunableTuple9 is the balloon inside the enabled route_start_balloon. It gets one icon
         // choice and the Actor as its target.
         TunableTuple tunableTuple9 = tun.Set<TunableVariant>( "route_start_balloon", "enabled", ( bool? )null ).Get<TunableTuple>( "enabled" ).Get<TunableTuple>( "balloon" );
         // The icon's resource key string is written verbatim.
         tunableTuple9.Get<TunableList>( "balloon_choices" ).Add<TunableTuple>().Set<TunableVariant>( "item", "balloon_icon" ).Get<TunableTuple>( "balloon_icon" ).Set<TunableVariant>( "icon", "resource_key" ).Get<TunableTuple>( "resource_key" ).Set<TunableBasic>( "key", "2f7d0004:00000000:0e4f503d281657bb" );
         tunableTuple9.Get<TunableList>( "balloon_target" ).Add<TunableEnum>( "Actor" );
         tun.Set<TunableEnum>( "scoring_priority", "NORMAL" );
         tun.Set<TunableBasic>( "subaction_selection_weight", "3" );
         tun.Set<TunableVariant>( "super_affordance_compatibility", "reference", ( bool? )null ).Set<TunableBasic>( "reference", "77330" );
         tun.Set<TunableEnum>( "target_type", "OBJECT" );
         // One inner test list is added, holding a single appropriateness test with no further
         // fields set.
         tun.Get<TunableList>( "test_autonomous" ).Add<TunableList>().Add<TunableVariant>( "appropriateness" );
         // The global tests are a sim_info test, two state tests and two test set references, all
         // appended to one list.
         TunableList tunableList8 = tun.Get<TunableList>( "test_globals" );
         TunableTuple tunableTuple10 = tunableList8.Add<TunableVariant>( "sim_info" ).Get<TunableTuple>( "sim_info" );
         // The ages list has five entries, with CHILD added after ELDER.
         TunableList test3 = tunableTuple10.Set<TunableVariant>( "ages", "specified", ( bool? )null ).Get<TunableList>( "specified" );
         test3.Add<TunableEnum>( "TEEN" );
         test3.Add<TunableEnum>( "YOUNGADULT" );
         test3.Add<TunableEnum>( "ADULT" );
         test3.Add<TunableEnum>( "ELDER" );
         test3.Add<TunableEnum>( "CHILD" );
         tunableTuple10.Set<TunableVariant>( "species", "specified", ( bool? )null ).Get<TunableTuple>( "specified" ).Get<TunableList>( "species" ).Add<TunableEnum>( "" );
         // The sim_info test applies to the Actor.
         tunableTuple10.Set<TunableEnum>( "who", "Actor" );
         // The first state test sets no operator and uses always_pass as its fallback.
         TunableTuple tunableTuple11 = tunableList8.Add<TunableVariant>( "state" ).Get<TunableTuple>( "state" );
         tunableTuple11.Set<TunableVariant>( "fallback_behavior", "always_pass" );
         tunableTuple11.Set<TunableBasic>( "value", "110121" );
         // The second state test sets operator NOTEQUAL explicitly.
         TunableTuple tunableTuple12 = tunableList8.Add<TunableVariant>( "state" ).Get<TunableTuple>( "state" );
         tunableTuple12.Set<TunableEnum>( "operator", "NOTEQUAL" );
         tunableTuple12.Set<TunableBasic>( "value", "15080" );
         // Two test set references close the global tests.
         tunableList8.Add<TunableVariant>( "test_set_reference" ).Set<TunableBasic>( "test_set_reference", "28176" );
         tunableList8.Add<TunableVariant>( "test_set_reference" ).Set<TunableBasic>( "test_set_reference", "28305" );
         tun.Set<TunableBasic>( "time_overhead", "30" );
         // utility_info is enabled with the single entry POWER.
         TunableList enabled = tun.Set<TunableVariant>( "utility_info", "enabled", ( bool? )null ).Get<TunableList>( "enabled" );
         enabled.Add<TunableEnum>( "POWER" );
      }
   }
}
