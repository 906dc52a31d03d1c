/*
 * Defines a loot action that starts a situation. OnSetup lays out what an author edits:
 * participant, situation reference, user-facing and invite flags, optional job references, chance
 * and tests. NewExportScript turns these into a create_situation entry in the loot's action list.
 * Run fills the nested create_situation tuple from the invite flags and references, while LateRun
 * works on the action's tests list and the user_facing field. Both methods read the component
 * through Compo, so schema names must match the strings the export looks up.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using StandardContent.Situations.Base;
using StandardContent.Situations.Jobs;
using StandardContent.TestConditions;
using System.Linq;

namespace StandardContent.Actions.Loot.Situations
{
	[AcceptedByElement(typeof(Loot))]
	public class CreateSituationAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		/// <summary>
		/// Lets one Loot hold several of these actions, each exporting its own entry.
		/// </summary>
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Situation Actions";

		public override string Label { get; } = "Create Situation";

		public override BuildScript GetBuildScript(Component component, object parameter = null)
		{
			// Only the test-condition property gets an explicit build step; the situation
			// reference is marked ShouldAutoBuild.
			return new RelayBuildScript(script =>
			{
				LootUtil.HandleTestConditionPropertyBuild(script);
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

			schema.Add(new RefSchemaItemCreator("Situation", typeof(Situation))
			{
				ShouldAutoBuild = true
			});

			schema.Add("IsUserFacing", new BooleanPlug("Is User Facing")
			{
				HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the situation will be represented in the UI at the top left corner of the screen. If the situation is a goaled event, there will be goals to complete. Warning: The action will be skipped altogether if there is already a user facing situation active.")
			});
			// An unchecked actor or target flag makes Run write an explicit False, while an
			// unchecked household flag writes nothing.
			schema.Add("InviteActor", new BooleanPlug("Invite Actor"));
			schema.Add("InviteTargetSim", new BooleanPlug("Invite Target Sim (if one exists)"));
			schema.Add("InviteHousehold", new BooleanPlug("Invite all household Sims on the active lot"));

			// Job references start empty and are shown only while the matching invite flag is
			// checked. An empty reference leaves the default job, because Run writes a job only
			// when the reference string is non-null.
			schema.Add(new RefSchemaItemCreator("ActorJob", typeof(SituationJob))
			{
				DefaultType = RefTypes.None,
				Label = "Actor Job (Empty = Default)",
				CheckVisibility = prop => prop.GetParentCompo().GetValueAsBool("InviteActor")
			});
			schema.Add(new RefSchemaItemCreator("TargetSimJob", typeof(SituationJob))
			{
				DefaultType = RefTypes.None,
				Label = "Target Sim Job (Empty = Default)",
				CheckVisibility = prop => prop.GetParentCompo().GetValueAsBool("InviteTargetSim")
			});

			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		protected class NewExportScript :
			LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.AddVariant<TunableTuple>("create_situation");
			}

			protected override void LateRun(TunableTuple actionTunable)
			{
				// When user-facing, the creation check is added to every existing test list, or to
				// a new list if there are none, matching the help text's warning. Otherwise
				// user_facing is written as False on the nested tuple.
				if (Compo.GetValueAsBool("IsUserFacing"))
				{
					var testList = actionTunable.Get<TunableList>("tests");

					if (testList.ChildTunables.Any())
					{
						foreach (var test in testList.ChildTunables)
						{
							IgnoreIfUserSituationExists((TunableList)test);
						}

						// Returning here stops the fallback below from adding another list; for
						// example, two existing lists each get one check and no third list is
						// created.
						return;
					}

					IgnoreIfUserSituationExists(testList.Add<TunableList>());
				}
				else
				{
					actionTunable
						.Get<TunableTuple>("create_situation")
						.Set("user_facing", "False");
				}
			}

			protected override void Run(TunableTuple actionTunable)
			{
				var situationTunable = actionTunable.Get<TunableTuple>("create_situation");

				if (Compo.GetValueAsBool("InviteActor"))
				{
					var actorJob = Compo.GetRefString("ActorJob");

					if (actorJob != null)
					{
						situationTunable.SetVariant("actor_init_job", "situation_job", actorJob);
					}
				}
				else
				{
					situationTunable.Set("invite_actor", "False");
				}

				if (Compo.GetValueAsBool("InviteTargetSim"))
				{
					var targetSimJob = Compo.GetRefString("TargetSimJob");

					if (targetSimJob != null)
					{
						situationTunable.SetVariant("target_init_job", "situation_job", targetSimJob);
					}
				}
				else
				{
					situationTunable.Set("invite_target_sim", "False");
				}

				if (Compo.GetValueAsBool("InviteHousehold"))
				{
					situationTunable.Set("invite_household_sims_on_active_lot", "True");
				}

				situationTunable.Set("situation", Compo.GetObject("Situation", true));
				// invite_picked_sims is forced to False whatever the flags are.
				situationTunable.Set("invite_picked_sims", "False");
			}

			private void IgnoreIfUserSituationExists(TunableList testListTunable)
			{
				testListTunable.Add<TunableVariant>("can_create_user_facing_situation");
			}
		}
	}
}
