/*
 * Defines an objective type that tests the Sim's club membership: required status (any, member or
 * leader), the invite-only setting (any, yes or no) and an optional member count with a
 * comparison. The export script selects the club_tests test and uses its result for completion.
 * Every "Any" choice writes nothing for its field, leaving that tuning unset, and a member count
 * of 0 likewise skips required_sim_count.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using System;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class ClubObjective : StandardCompoPlug, IExportableTuningCompo
	{
        /// <summary>
        /// Both enums are uint-backed and offered as options through OptionPlug.CreateFromEnum; Run
        /// casts the stored option back to them, and Any is the case it leaves unwritten.
        /// </summary>
        public enum ClubStatus : uint { Any, Member, Leader }
        public enum IsInviteOnly : uint { Any, Yes, No }

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "In Club Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Status", OptionPlug.CreateFromEnum("Status", typeof(ClubStatus)));
            schema.Add(ThresholdUtil.CreateComparisonItem("MembersComparison", ComparisonOption.GreaterOrEqual, "Required Members (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Members", 0, "Required Members", 100));
            schema.Add("IsInviteOnly", OptionPlug.CreateFromEnum("Is Invite Only?", typeof(IsInviteOnly)));
        }

		protected class NewExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning.SetVariant<TunableTuple>("objective_test", "club_tests");
			}

			protected override void Run(TunableTuple testTunable)
			{
				Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

				switch ((ClubStatus)PropertyValueMethods.GetObjectValue(Compo, "Status"))
				{
					case ClubStatus.Member:
						// Selects the enabled branch of club_status and sets its inner enabled
						// variant to the status name, e.g. Leader gives club_status=enabled,
						// enabled=Leader.
						testTunable.Set<TunableVariant>("club_status", "enabled").Set<TunableVariant>("enabled", "Member");
						break;

					case ClubStatus.Leader:
						testTunable.Set<TunableVariant>("club_status", "enabled").Set<TunableVariant>("enabled", "Leader");
						break;
				}

				switch ((IsInviteOnly)PropertyValueMethods.GetObjectValue(Compo, "IsInviteOnly"))
				{
					case IsInviteOnly.Yes:
						testTunable.SetVariant<TunableBasic>("invite_only", "enabled", "True");
						break;

					case IsInviteOnly.No:
						testTunable.SetVariant<TunableBasic>("invite_only", "enabled", "False");
						break;
				}

                // Written whatever the status and invite options are.
                testTunable.Set<TunableVariant>("pass_if_any_clubs_pass", "True");

                // With Members = 5, required_sim_count is enabled and given 5 with the chosen
                // comparison; with 0, the comparison property is ignored entirely.
                if (PropertyValueMethods.GetInt32Value(Compo, "Members") != 0)
                    ThresholdUtil.HandleVariantExport(testTunable, "required_sim_count", PropertyMethods.GetObjectProp(Compo, "Members"),
                        PropertyMethods.GetObjectProp(Compo, "MembersComparison"), "enabled");
            }
        }
    }
}
