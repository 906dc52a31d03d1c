/*
 * Defines an objective that passes when the Sim's clubs meet optional conditions on membership
 * role, invite-only status and member count. Two enums back the option plugs. Run maps each
 * non-Any choice to an enabled variant on the club_tests tuple and leaves Any choices unwritten.
 * The member count goes through ThresholdUtil only when it is non-zero. Completion is
 * use_test_result on every export.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using Constructor.Attributes;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class ClubObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		/// <summary>
		/// Stored as uint, and Run casts the stored value back to this enum, so the numbers must
		/// stay in step with the option plug.
		/// </summary>
		public enum ClubStatus : uint
		{
			Any = 0u,
			Member = 1u,
			Leader = 2u
		}

		public enum IsInviteOnly : uint
		{
			Any = 0u,
			Yes = 1u,
			No = 2u
		}

		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "club_tests", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				// Any (0) matches no case, so club_status stays unset and the role is not tested.
				switch ((ClubStatus)base.Compo.GetValueAsObject("Status", true))
				{
					case ClubStatus.Member:
						testTunable.Set<TunableVariant>("club_status", "enabled").Set<TunableVariant>("enabled", "Member");
						break;
					case ClubStatus.Leader:
						testTunable.Set<TunableVariant>("club_status", "enabled").Set<TunableVariant>("enabled", "Leader");
						break;
				}
				// The same pattern applies here: Yes writes "True", No writes "False", and Any
				// leaves invite_only unset.
				switch ((IsInviteOnly)base.Compo.GetValueAsObject("IsInviteOnly", true))
				{
					case IsInviteOnly.Yes:
						testTunable.SetVariant<TunableBasic>("invite_only", "enabled", "True", null);
						break;
					case IsInviteOnly.No:
						testTunable.SetVariant<TunableBasic>("invite_only", "enabled", "False", null);
						break;
				}
				// Written on every export, whatever the other options are.
				testTunable.Set<TunableVariant>("pass_if_any_clubs_pass", "True");
				// A Members value of 0, the default, means no member-count requirement. For
				// example, 5 with the default comparison 1u enables required_sim_count.
				if (base.Compo.GetValueAsInt32("Members") != 0)
				{
					ThresholdUtil.HandleVariantExport(testTunable, "required_sim_count", base.Compo.GetObject("Members", true), base.Compo.GetObject("MembersComparison", true), "enabled");
				}
			}
		}

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "In Club Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Status", (PropPlugBase)OptionPlug.CreateFromEnum("Status", typeof(ClubStatus), 0u), (PropSchemaItemCollection)null);
			schema.Add(ThresholdUtil.CreateComparisonItem("MembersComparison", 1u, "Required Members (Comparison)"));
			schema.Add(ThresholdUtil.CreateValueItem("Members", 0.0, "Required Members", 100, int.MinValue));
			schema.Add("IsInviteOnly", (PropPlugBase)OptionPlug.CreateFromEnum("Is Invite Only?", typeof(IsInviteOnly), 0u), (PropSchemaItemCollection)null);
		}
	}
}
