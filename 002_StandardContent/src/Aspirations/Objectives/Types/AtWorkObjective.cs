/*
 * Defines an aspiration objective type that counts the Sim going to work. The editor schema holds
 * an iteration count and an active/inactive option, and the nested export script turns them into
 * tuning. GetTestTunable picks the at_work variant of objective_test. Run sets an iterations
 * completion type from the count and, depending on the option, writes an active_work_restriction
 * into the test tuple it is given.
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
	[AcceptedByElement(typeof(Objective), 0)]
	public class AtWorkObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		/// <summary>
		/// Stored as uint by the option plug, and Run switches on the raw numbers 1 and 2, so
		/// renumbering these members changes which restriction gets exported.
		/// </summary>
		protected enum ActiveOnlyOptions : uint
		{
			Any = 0u,
			ActiveOnly = 1u,
			InactiveOnly = 2u
		}

		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "at_work", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations", null, null).Set<TunableBasic>("iterations_required_to_pass", base.Compo.GetObject("Iterations", true));
				// Any (0), or any other stored number, matches no case, so no
				// active_work_restriction is written at all.
				switch ((uint)base.Compo.GetObject("ActiveOnly", true).Value)
				{
					case 1u:
						TuneActiveOnly(testTunable);
						break;
					case 2u:
						TuneInactiveOnly(testTunable);
						break;
				}
			}

			private void TuneActiveOnly(TunableTuple testTunable)
			{
				testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", null, true);
			}

			private void TuneInactiveOnly(TunableTuple testTunable)
			{
				testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", "False", null);
			}
		}

		/// <summary>
		/// The Iterations count set in OnSetup is what turns these attendances into progress,
		/// through iterations_required_to_pass.
		/// </summary>
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim attends work. You can optionally have it only include active or inactive days.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "At Work Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Iterations", new IntegarPlug
			{
				Label = "Iterations",
				DefaultValue = 1,
				Minimum = 1
			});

			// The default 0u is ActiveOnlyOptions.Any, so new objectives export with no work
			// restriction.
			schema.Add("ActiveOnly", (PropPlugBase)OptionPlug.CreateFromEnum("Active? (Get to Work)", typeof(ActiveOnlyOptions), 0u), (PropSchemaItemCollection)null);
		}
	}
}
