/*
 * Attaches an adventure, a set of dialog moments with chosen outcomes, to an interaction's basic
 * extras. OnSetup declares a reference to an AdventureMomentSet element, the key of the first
 * moment, a minimum and maximum wait between moments, and the shared timing fields. At export,
 * BaseExportScript appends one adventure entry to basic_extras and lets the referenced set write
 * its own moments into it. It then fills the initial moment, trigger interval, success chance and
 * timing from the component's properties. The property keys declared in OnSetup are the ones Run
 * reads, so renaming one means changing both places.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.AdventureMoments;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Shared.BasicExtras;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;

namespace StandardContent.Interactions.Shared
{
    public class InteractionAdventureMoments : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Adventure Moments";
        public override string Label { get; } = "Adventure Moments/Chance Cards";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Adventure Moments are dialogs where the player selects from multiple options that produce different outcomes. Note: If creating chance cards for a career, it's recommended you use the \"Career Chance Cards\" component instead, which is a quicker and easier way of setting them up.");

        public class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                // Each export adds a new adventure variant to the list rather than replacing one,
                // so every instance of this component produces its own entry.
                var basicExtras = Tuning.Get<TunableList>("basic_extras");

                var tuple = basicExtras.AddVariant<TunableTuple>("adventure");
                var tunableMoments = tuple.Get<TunableList>("_adventure_moments");

                var element = Compo.GetParentElement();
                // Resolves the Value reference to its element and casts that element's plug to
                // AdventureMomentSet. The cast relies on OnSetup restricting the reference to that
                // type.
                var adventureMomentSetElement = RefPlug.GetReferencedElement(PropGetter.GetObject(Compo, "Value"));
                var adventureMomentSet = (AdventureMomentSet)adventureMomentSetElement.Plug;
                // The set fills _adventure_moments. Per its help text, the InitialMomentKey
                // written next names one of these moments by its Key.
                adventureMomentSet.ExportMoments(adventureMomentSetElement, tunableMoments, null);
                
                TuneInitialMoments(tuple);
                TuneTriggerInterval(tuple);
                TuneSuccessChance(tuple);

                BasicExtrasUtil.TuneTiming(Compo, tuple);
                
                // Written as False on every export; no property controls it.
                tuple.Set<TunableBasic>("_resumable", "False");
            }

            private void TuneInitialMoments(TunableTuple tuple)
            {
                // Adds exactly one initial moment, taken from the InitialMomentKey property.
                tuple.Get<TunableList>("_initial_moments")
                    .Add<TunableTuple>()
                    .Set<TunableEnum>("adventure_moment_key", PropGetter.GetObject(Compo, "InitialMomentKey"));
            }

            private void TuneTriggerInterval(TunableTuple tuple)
            {
                var tunableInterval = tuple.Get<TunableTuple>("_trigger_interval");
                // WaitTimeMin becomes lower_bound and WaitTimeMax becomes upper_bound of
                // _trigger_interval.
                tunableInterval.Set<TunableBasic>("lower_bound", PropGetter.GetObject(Compo, "WaitTimeMin"));
                tunableInterval.Set<TunableBasic>("upper_bound", PropGetter.GetObject(Compo, "WaitTimeMax"));
            }

            private void TuneSuccessChance(TunableTuple tuple)
            {
                // Adds a single multiplier of 0, gated by a sim_info test with npc enabled as
                // True.
                var chanceMultiplier = tuple.Get<TunableTuple>("success_chance")
                    .Get<TunableList>("multipliers")
                    .Add<TunableTuple>();
                chanceMultiplier.Set<TunableBasic>("multiplier", "0");
                chanceMultiplier
                    .Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("sim_info")
                    .Get<TunableTuple>("sim_info")
                    .Set<TunableVariant>("npc", "enabled")
                    .Set<TunableBasic>("enabled", "True");
            }
        }

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // A new script is made for each export. Its arguments go unused, because the script
            // reads its component through Compo.
            return new BaseExportScript();
        }

        #endregion

        #region Plug

        protected override void OnSetup(PropSchema schema)
        {
            // Restricts Value to AdventureMomentSet elements, which the cast in Run depends on.
            schema.Add(new RefSchemaItemCreator("Value", typeof(AdventureMomentSet)) { Label = "Value", ShouldAutoBuild = true });
            schema.Add("InitialMomentKey", new StringPlug("Initial Moment Key", "AdventureKey") { HelpInfo = HelpInfo.CreateSimple("The value of \"Key\" for the component to start the adventure with.") });
            schema.Add("WaitTimeMin", new IntegarPlug { Label = "Minimum Wait Time Between Moments", HelpInfo = HelpInfo.CreateSimple("If there are branching moments, this defines the amount of time after one before the next triggers. This should only be used with interactions that last long enough.") });
            schema.Add("WaitTimeMax", new IntegarPlug { Label = "Maximum Wait Time Between Moments", HelpInfo = HelpInfo.CreateSimple("If there are branching moments, this defines the amount of time after one before the next triggers. This should only be used with interactions that last long enough.") });
            // Adds RunAtBeginning and Delay, which BasicExtrasUtil.TuneTiming reads back at the
            // end of Run.
            BasicExtrasUtil.CreateTimingSchemaItems(schema);
        }

        #endregion
    }
}
