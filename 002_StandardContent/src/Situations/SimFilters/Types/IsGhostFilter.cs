/*
 * Defines a sim filter term that tests whether a Sim is a ghost, with two extra options. The first
 * option limits the test to NPCs and defaults to on. The second option always passes active
 * household Sims and defaults to off. On export, only options changed from their defaults are
 * written into the appended "is_ghost" tuple, and inversion is applied last.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class IsGhostFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Is Ghost";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
            // Defaults to true; export writes require_npc only when this is unchecked.
            schema.Add("RequireNPC", new BooleanPlug("Only Apply to NPCs", true));
            schema.Add("AlwaysPassActiveHouseholdSims", new BooleanPlug("Always Pass Active Household Sims", false));
        }

        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("is_ghost");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // An unchecked box writes require_npc="False"; a checked box leaves the tuning at
                // its default.
                if (!Compo.GetValueAsBool("RequireNPC"))
                    testTunable.Set<TunableBasic>("require_npc", "False");

                // A checked box writes always_pass_active_household_sims="True"; an unchecked box
                // writes nothing.
                if (Compo.GetValueAsBool("AlwaysPassActiveHouseholdSims"))
                    testTunable.Set<TunableBasic>("always_pass_active_household_sims", "True");

                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
