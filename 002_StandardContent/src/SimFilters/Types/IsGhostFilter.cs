/*
 * A Sim filter term for ghosts, with the shared inverted flag plus two boolean options. Export
 * appends an "is_ghost" variant to "_filter_terms" and writes each option only when the user moves
 * it off its UI default. SimFilterUtil then writes the inversion.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class IsGhostFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;
		public override string GroupLabel { get; } = "■ Filter Types";
		public override string Label { get; } = "Is Ghost";


		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
			// The default is true, which pairs with export writing require_npc only when this is
			// unchecked.
			schema.Add("RequireNPC", BooleanPlug.CreateSimple("Only Apply to NPCs", true));
			schema.Add("AlwaysPassActiveHouseholdSims", BooleanPlug.CreateSimple("Always Pass Active Household Sims"));
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("is_ghost");
			}

			protected override void Run(TunableTuple testTunable)
			{
				// Checked, the default, leaves require_npc out of the tuning; only unchecked
				// writes "False".
				if (!PropertyValueMethods.GetBoolValue(Compo, "RequireNPC"))
				{
					testTunable.Set<TunableBasic>("require_npc", "False");
				}
				// Unchecked leaves the field out; only checked writes "True".
				if (PropertyValueMethods.GetBoolValue(Compo, "AlwaysPassActiveHouseholdSims"))
				{
					testTunable.Set<TunableBasic>("always_pass_active_household_sims", "True");
				}

				// The inversion is applied last, after the two options.
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
