/*
 * Makes a situation hostable through the social event planning dialog by writing fixed
 * social-event settings into its tuning at export. OnExport sets the category, a screen slam for
 * each medal result, a can-host tag and a travel request dialog. OnExport reads no component
 * properties, so every value it writes is the same for every situation.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.Base.SocialEvents
{
    [AcceptedByElement(typeof(Situation),0)]
    public class SocialEventConfig : StandardCompoPlug,
        IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple
            (@"If this component is added, the situation " + @"can be hosted by a Sim through the Plan a Social Event dialog.");
        public override string Label { get; } = "Social Event Configuration";
        
        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
            }

            private void TuneTravelRequest()
            {
                
            }

            private void TuneScreenSlams()
            {
                
            }


        }

        /// <summary>
        /// Returns a new NewExportScript on each call.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null) 
            => new NewExportScript();
        
        public void OnExport(ExportScriptParams args, object parameter)
        {
            var tun = args.Tun;
            
            // Turns on blocks_super_speed_three and files the situation under the Social Events
            // category.
            tun.Set(@"blocks_super_speed_three", @"True");
            tun.Set<TunableEnum>(@"category", "Social Events");
            
            tun.Set(@"recommended_job_object_text", @"0x7E73F37A");
            
            // Each screen slam variant is switched to enabled and pointed at a fixed reference.
            // There is one for bronze, gold, no medal and silver.
            tun.Set<TunableVariant>(@"screen_slam_bronze", "enabled")
                .SetVariant<TunableBasic>("enabled", "reference", @"75362");
            
            tun.Set<TunableVariant>(@"screen_slam_gold", "enabled")
                .SetVariant<TunableBasic>("enabled", "reference", @"75364");
            
            tun.Set<TunableVariant>(@"screen_slam_no_medal", "enabled")
                .SetVariant<TunableBasic>("enabled", "reference", @"75361");
            
            tun.Set<TunableVariant>(@"screen_slam_silver", "enabled")
                .SetVariant<TunableBasic>("enabled", "reference", @"75363");
            
            // Appends the tag to whatever the tags list already holds, without replacing the list.
            tun.Get<TunableList>(@"tags")
                .Add<TunableEnum>(@"Situation_PlayerFacing_CanHost");
            
            // Sets travel_request_behavior to its allow variant and that variant's dialog to
            // enabled. The block below fills in the enabled dialog's icon resource key, text and
            // title.
            var travelDialog = tun.SetVariant<TunableTuple>(@"travel_request_behavior", "allow")
                .SetVariant<TunableTuple>("dialog", "enabled");
                
            {
                travelDialog
                    .Set<TunableVariant>(@"icon", "enabled")
                    .SetVariant<TunableTuple>("enabled", "resource_key")
                    .Set(@"key", @"2f7d0004:00000000:4f27caa127291bd5");

                travelDialog.SetVariant<TunableBasic>("text", @"single", @"0xE8A540E3");

                travelDialog.SetVariant<TunableBasic>("title", "enabled", @"0xFECDCF71");
            }
        }
    }
}
