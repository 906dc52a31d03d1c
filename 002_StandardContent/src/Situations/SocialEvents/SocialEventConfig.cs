/*
 * Marks a situation as one a Sim can host and, on export, writes a fixed block of social-event
 * tuning into it. The component has no properties, so its presence alone drives the output. Run
 * sets flags, category and text, then the four screen slam references, a hosting tag and the
 * travel request dialog, each through Tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Situations;

namespace StandardContent.Situations.SocialEvents
{
    [AcceptedByElement(typeof(Situation))]
    public class SocialEventConfig : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Social Event Configuration";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the situation can be hosted by a Sim through the Plan a Social Event dialog.");

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        /// <summary>
        /// No properties: the export depends on nothing the user enters.
        /// </summary>
        protected override void SetupSchema(PropSchema schema)
        {
        }
        
        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("blocks_super_speed_three", "True");
                Tuning.Set<TunableEnum>("category", "Social Events");
                Tuning.Set<TunableBasic>("recommended_job_object_text", "0x7E73F37A");
                TuneScreenSlams();

                // Reached through Get, unlike the Set calls above, and the call adds one entry to
                // the "tags" list.
                Tuning.Get<TunableList>("tags")
                      .Add<TunableEnum>("Situation_PlayerFacing_CanHost");

                TuneTravelRequest();
            }

            private void TuneScreenSlams()
            {
                // Each medal slot is switched to its "enabled" variant, and that variant is given
                // a fixed reference. The four calls differ only in slot name and reference.
                Tuning.Set<TunableVariant>("screen_slam_bronze", "enabled")
                      .SetVariant<TunableBasic>("enabled", "reference", "75362");

                Tuning.Set<TunableVariant>("screen_slam_gold", "enabled")
                      .SetVariant<TunableBasic>("enabled", "reference", "75364");

                Tuning.Set<TunableVariant>("screen_slam_no_medal", "enabled")
                      .SetVariant<TunableBasic>("enabled", "reference", "75361");

                Tuning.Set<TunableVariant>("screen_slam_silver", "enabled")
                      .SetVariant<TunableBasic>("enabled", "reference", "75363");
            }

            private void TuneTravelRequest()
            {
                // Builds a nested path: the "allow" variant of the travel request holds a tuple,
                // and that tuple's "dialog" is the "enabled" tuple that the following calls fill
                // in.
                var sim = Tuning.SetVariant<TunableTuple>("travel_request_behavior", "allow");
                var dialog = sim.SetVariant<TunableTuple>("dialog", "enabled");

                // The icon is a chain of variants ending in a resource_key tuple, whose "key"
                // field gets the fixed resource key.
                dialog
                    .Set<TunableVariant>("icon", "enabled")
                    .SetVariant<TunableTuple>(
                        "enabled",
                        "resource_key")
                    .Set<TunableBasic>("key", "2f7d0004:00000000:4f27caa127291bd5");

                // Text uses the "single" variant while title uses "enabled"; both get fixed hex
                // values.
                dialog.SetVariant<TunableBasic>("text", "single", "0xE8A540E3");
                dialog.SetVariant<TunableBasic>("title", "enabled", "0xFECDCF71");
            }
        }
    }
}
