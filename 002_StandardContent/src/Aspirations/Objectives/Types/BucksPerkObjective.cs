/*
 * Defines an objective type that advances each time the Sim buys a perk. The schema holds an
 * iteration count and a perk type string, and the nested export script writes them as tuning.
 * GetTestTunable picks the purchase_perk_test variant of objective_test. Run sets an iterations
 * completion type and writes the bucks_type enum into the test tuple.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Attributes;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class BucksPerkObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "purchase_perk_test", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations", null, null).Set<TunableBasic>("iterations_required_to_pass", base.Compo.GetObject("Iterations", true));
				// The Perk Type string is written unchanged as the bucks_type enum value. No check
				// is made here that it names a real bucks type.
				testTunable.Set<TunableEnum>("bucks_type", base.Compo.GetValueAsString("PerkType", true), null);
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim buys a perk of the specified type (retail, club, vampire, etc).");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Has Perk Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			// A Minimum of 1 keeps iterations_required_to_pass at one or more.
			schema.Add("Iterations", new IntegarPlug
			{
				Label = "Iterations",
				DefaultValue = 1,
				Minimum = 1
			});

			// ClubBucks is only the default, and any other text typed here is exported as-is.
			schema.Add("PerkType", new StringPlug("Perk Type", "PerkType")
			{
				DefaultValue = "ClubBucks"
			});
		}
	}
}
