/*
 * Adds a Loot action that starts a situation, with options for inviting the actor, the target Sim
 * and the household, and for giving the actor and target their own jobs. Building generates the
 * referenced situation and handles the test condition property. Export writes a "create_situation"
 * variant: Run fills the invitation and situation fields. LateRun either writes user_facing as
 * False or adds a "can create user facing situation" test to the action's tests. Invite options
 * are written only where they differ from what the code treats as default, such as False for
 * unchecked invites and True for household.
 */
using System.Linq;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.Tuning;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Loot.Situations;
using StandardContent.Shared;
using StandardContent.Situations;

namespace StandardContent.Loot.Situations
{
	[AcceptedByElement(typeof(Loot))]
	public class CreateSituationAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Situation Actions";

		public override string Label { get; } = "Create Situation";

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			schema.Add(new RefSchemaItemCreator("Situation", typeof(Situation)));
			schema.Add("IsUserFacing", new BooleanPlug
			{
				Label = "Is User Facing",
				HelpInfo = HelpInfo.CreateSimple("If checked, the situation will be represented in the UI at the top left corner of the screen. If the situation is a goaled event, there will be goals to complete. Warning: The action will be skipped altogether if there is already a user facing situation active.")
			});
			schema.Add("InviteActor", BooleanPlug.CreateSimple("Invite Actor", false));
			schema.Add("InviteTargetSim", BooleanPlug.CreateSimple("Invite Target Sim (if one exists)", false));
			schema.Add("InviteHousehold", BooleanPlug.CreateSimple("Invite all household Sims on the active lot", false));
			// Visible only while Invite Actor is checked. Left empty, Run writes no
			// actor_init_job.
			schema.Add(new RefSchemaItemCreator("ActorJob", typeof(SituationJobs.SituationJob))
			{
				DefaultType = RefTypes.InstanceBasic,
				Label = "Actor Job (Empty = Default)",
				CheckVisibility = prop => prop.GetNearestAncestor<Component>().GetBoolValue("InviteActor")
			});
			// Visible only while Invite Target Sim is checked. Left empty, Run writes no
			// target_init_job.
			schema.Add(new RefSchemaItemCreator("TargetSimJob", typeof(SituationJobs.SituationJob))
			{
				DefaultType = RefTypes.InstanceBasic,
				Label = "Target Sim Job (Empty = Default)",
				CheckVisibility = prop => prop.GetNearestAncestor<Component>().GetBoolValue("InviteTargetSim")
			});
			// Chance, test conditions and the ignore-global flag are the common loot action fields
			// shared with the statistic actions.
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

		public BuildScript GetBuildScript(Component component, object parameter = null)
		{
			return new RelayBuildScript(script =>
			{
				script.Compo.GenerateElement("Situation");
				// After the situation element, LootUtil builds whatever the test conditions
				// property needs.
				LootUtil.HandleTestConditionPropertyBuild(script);
			});
		}

		#region Nested Types

		protected class NewExportScript : LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				// Creates the create_situation variant entry in the loot list. Run and LateRun
				// then fetch its "create_situation" child tuple, or read "tests" on it.
				return listTunable.AddVariant<TunableTuple>("create_situation");
			}

			protected override void LateRun(TunableTuple actionTunable)
			{
				// For a user facing situation, no user_facing value is written at all. Instead the
				// tests are extended so the action is skipped while another user facing situation
				// is active.
				if (Compo.GetBoolValue("IsUserFacing"))
				{
					TunableList testListTunable = actionTunable.Get<TunableList>("tests");

					// Each existing group gets the extra test, e.g. two groups each gain one
					// entry. With no groups, a new group is created holding only this test.
					if (testListTunable.ChildTunables.Any())
					{
						foreach (TunableList groupTunable in testListTunable.ChildTunables.Cast<TunableList>())
						{
							IgnoreIfUserSituationExists(groupTunable);
						}
					}

					else
					{
						TunableList groupTunable = testListTunable.Add<TunableList>();
						IgnoreIfUserSituationExists(groupTunable);
					}
				}

				else
				{
					// Non user facing situations set user_facing to "False" explicitly inside the
					// create_situation tuple.
					actionTunable.Get<TunableTuple>("create_situation").Set<TunableBasic>("user_facing", "False");
				}
			}

			protected override void Run(TunableTuple actionTunable)
			{
				TunableTuple createSituationTunable = actionTunable.Get<TunableTuple>("create_situation");

				// An unchecked invite is written as "False". A checked one writes nothing except
				// the optional actor job.
				if (!Compo.GetBoolValue("InviteActor"))
				{
					createSituationTunable.Set<TunableBasic>("invite_actor", "False");
				}

				else
				{
					string actorJobRefString = Compo.GetReferenceString("ActorJob");

					if (actorJobRefString != null)
						createSituationTunable.SetVariant<TunableBasic>("actor_init_job", "situation_job", actorJobRefString);
				}

				if (!Compo.GetBoolValue("InviteTargetSim"))
				{
					createSituationTunable.Set<TunableBasic>("invite_target_sim", "False");
				}

				else
				{
					string targetSimJobRefString = Compo.GetReferenceString("TargetSimJob");

					if (targetSimJobRefString != null)
						createSituationTunable.SetVariant<TunableBasic>("target_init_job", "situation_job", targetSimJobRefString);
				}

				// Household invitation is written only when checked; otherwise the field is left
				// out.
				if (Compo.GetBoolValue("InviteHousehold"))
				{
					createSituationTunable.Set<TunableBasic>("invite_household_sims_on_active_lot", "True");
				}

				createSituationTunable.Set<TunableBasic>("situation", Compo.GetObjectProp("Situation"));
				// Always written as "False"; no schema option controls it.
				createSituationTunable.Set<TunableBasic>("invite_picked_sims", "False");
			}

			/// <summary>
			/// Receives one test group, not the whole tests list, despite the parameter name. It
			/// appends the variant entry to that group.
			/// </summary>
			private void IgnoreIfUserSituationExists(TunableList testListTunable)
			{
				testListTunable.Add<TunableVariant>("can_create_user_facing_situation");
			}
		}

		#endregion
	}
}
