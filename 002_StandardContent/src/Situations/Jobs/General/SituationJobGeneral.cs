/*
 * Defines the components a user can attach to a situation job. Each component writes its part of
 * the job's tuning on export. Every component implements OnExport, which writes named tunables on
 * args.Tun. Components with editable values declare properties in OnSetup, and OnExport reads them
 * back through PropGetter under the same ids. Flag components have no properties and write fixed
 * values. Some tunables are written by more than one component: no_show_action by IsWalkByJob and
 * ReplaceOnNoShow, and tooltip_name by SituationJobInfo and by the career tooltip component.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;
using StandardContent.Situations.SimFilters;

namespace StandardContent.Situations.Jobs.General
{
    /// <summary>
    /// This component has no properties of its own, so OnExport reads nothing from args.Compo and
    /// writes only fixed spawner, invite and no-show values.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class IsWalkByJob : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Is Walkby";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will spawn at the edge of the world and leave at the opposite edge of the world.");

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableEnum>("sim_spawner_leave_option", "SPAWN_DIFFERENT_POINT_WITH_SAVED_TAGS");
            // Add appends one enum entry to the sim_spawner_tags list fetched with Get, instead of
            // replacing the list.
            args.Tun.Get<TunableList>("sim_spawner_tags").Add<TunableEnum>("Spawn_Walkby");

            // This sets only the auto-invite priority. The auto-invite count range is a separate
            // tuple, written by SituationJobAutoInvite.
            args.Tun.Set<TunableEnum>("sim_auto_invite_allow_priority", "BACKGROUND_LOW");

            // Handles optional tunable, or tunable that may have been added by other components
            if (!args.Tun.IsTunableSet("no_show_action"))
                args.Tun.Set<TunableEnum>("no_show_action", "END_SITUATION");
        }
    }

    /// <summary>
    /// This is a flag component: attaching it is the whole setting, exported as elevated_importance
    /// set to the literal string True.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class ElevatedImportance : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Elevated Importance";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("elevated_importance", "True");
        }
    }

    /// <summary>
    /// This flag writes confirm_leave_situation_for_work as True. It has no properties, so OnSetup
    /// is not overridden.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class ConfirmLeaveForWork : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Confirm Leave for Work";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("confirm_leave_situation_for_work", "True");
        }
    }

    /// <summary>
    /// The flag is written as the string True, the same form the other flag components in this file
    /// use.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class NPCsShouldIgnoreWork : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "NPCs Should Ignore Work";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, NPCs will ignore their work schedules to attend the event.");

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("participating_npcs_should_ignore_work", "True");
        }
    }

    [AcceptedByElement(typeof(SituationJob), 0)]
    public class ReplaceOnNoShow : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Replace on No Show";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If for some reason the Sim doesn't show up, another Sim will be sent in their place.");

        /// <summary>
        /// IsWalkByJob writes END_SITUATION to no_show_action only when the field is not already set.
        /// If both components are attached, REPLACE_THEM remains whatever the export order.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("no_show_action", "REPLACE_THEM");
        }
    }
	
	/// <summary>
	/// This component uses the same schema layout as SituationJobSimFilter: one reference property
	/// with id Value, restricted to SimFilter elements. OnExport copies that reference into
	/// additional_filter_for_user_selection instead of filter.
	/// </summary>
	[AcceptedByElement(typeof(SituationJob), 0)]
	public class SituationJobAdditionalFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Additional Filter for User Selection";

		public void OnExport(ExportScriptParams args, object parameter)
		{
			// The id passed to PropGetter must match the id declared in OnSetup below.
			args.Tun.Set<TunableBasic>("additional_filter_for_user_selection", PropGetter.GetObject(args.Compo, "Value"));
		}

		protected override void OnSetup(PropSchema schema)
		{
			// DefaultType is RefTypes.Existing, so a new component starts out pointing at the
			// element named by DefaultInput.
			schema.Add(new RefSchemaItemCreator("Value", typeof(SimFilter))
			{
				Label = "Value",
				DefaultInput = "30732 <<< filter_ages_ctyae",
				DefaultType = RefTypes.Existing
			});
		}
	}
	
    /// <summary>
    /// The chosen SimFilter reference is exported unchanged as the job's filter tunable.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobSimFilter : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Sim Filter";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("filter", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(SimFilter))
            {
                Label = "Value",
				DefaultInput = "30732 <<< filter_ages_ctyae",
				DefaultType = RefTypes.Existing
			});
        }
    }

    /// <summary>
    /// The integer plug has a minimum of 0 and starts at 100, stepping by 50 in the editor. The
    /// value is exported as is to hire_cost.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobHireCost : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Hire Cost";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("hire_cost", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new IntegarPlug
            {
                Label = "Value",
                Minimum = 0,
                DefaultValue = 100,
                Increment = 50
            });
        }
    }

    /// <summary>
    /// The plug has a minimum of 0 and a default of 10, and no Increment is set. The value goes
    /// straight to goal_scoring.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobGoalScoring : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Goal Scoring";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("goal_scoring", PropGetter.GetObject(args.Compo, "Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new IntegarPlug
            {
                Label = "Value",
                Minimum = 0,
                DefaultValue = 10
            });
        }
    }

    /// <summary>
    /// Both bounds are written into the same nested sim_auto_invite tuple, fetched once with Get.
    /// They are separate plugs, each with a minimum of 0, and their defaults give a range of 0 to
    /// 1.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobAutoInvite : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Auto Invite";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableTuple autoinvit = args.Tun.Get<TunableTuple>("sim_auto_invite");
            autoinvit.Set<TunableBasic>("lower_bound", PropGetter.GetObject(args.Compo, "LowerBound"));
            autoinvit.Set<TunableBasic>("upper_bound", PropGetter.GetObject(args.Compo, "UpperBound"));
            
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("LowerBound", new IntegarPlug
            {
                Label = "Lower Bound",
                Minimum = 0,
                DefaultValue = 0
            });

            schema.Add("UpperBound", new IntegarPlug
            {
                Label = "Upper Bound",
                Minimum = 0,
                DefaultValue = 1
            });
        }
    }

    /// <summary>
    /// This sets only died_or_left_action. no_show_action is left to ReplaceOnNoShow or
    /// IsWalkByJob.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class ReplaceOnLeave : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Replace on Leave";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, any Sim with the job will be replaced if they leave the lot or die.");

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("died_or_left_action", "REPLACE_THEM");
        }
    }

    /// <summary>
    /// Each entry of the Values list is a Value sub-component holding one tag string.
    /// ListStringValues writes all of them as TunableEnum items under tags.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobTags : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Tags";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.ListStringValues<TunableEnum>("tags", PropGetter.GetCollection(args.Compo, "Values"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The preset directory named here is the same SituationJobTag source that each Value's
            // StringPlug is built with.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "SituationJobTag" },
                Label = "Values"
            }));
        }

        /// <summary>
        /// This is one tag entry in the list. Its list label is the tag text itself, so an entry
        /// left at the default shows as Role_Guest.
        /// </summary>
        public class Value : ListValueComponentPlug
        {
            protected override string GenerateLabel(Component component)
            {
                return PropGetter.GetObject(component, "Value").Value.ToString();
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Value", new StringPlug("Tag", "SituationJobTag")
                {
                    DefaultValue = "Role_Guest",
                    Notice = "Note: The game does not allow custom tags. The tag must already exist in the game to work."
                });
            }
        }
    }

    /// <summary>
    /// The layout matches SituationJobAutoInvite but writes into the sim_count tuple: lower bound
    /// default 0, upper bound default 1, both with a minimum of 0.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobSimCount : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Sim Count";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableTuple simcount = args.Tun.Get<TunableTuple>("sim_count");
            simcount.Set<TunableBasic>("lower_bound", PropGetter.GetObject(args.Compo, "LowerBound"));
            simcount.Set<TunableBasic>("upper_bound", PropGetter.GetObject(args.Compo, "UpperBound"));
            
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("LowerBound", new IntegarPlug
            {
                Label = "Lower Bound",
                Minimum = 0,
                DefaultValue = 0
            });

            schema.Add("UpperBound", new IntegarPlug
            {
                Label = "Upper Bound",
                Minimum = 0,
                DefaultValue = 1
            });
        }
    }

	/// <summary>
	/// The Name property feeds two tunables, display_name and tooltip_name. The Icon and
	/// Description properties each feed one.
	/// </summary>
	[AcceptedByElement(typeof(SituationJob), 0)]
	public class SituationJobInfo : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Situation Job Info";

		public void OnExport(ExportScriptParams args, object parameter)
		{
			args.Tun.Set<TunableBasic>("display_name", PropGetter.GetObject(args.Compo, "Name"));
			args.Tun.Set<TunableBasic>("icon", PropGetter.GetObject(args.Compo, "Icon"));
			args.Tun.Set<TunableBasic>("job_description", PropGetter.GetObject(args.Compo, "Description"));
			// tooltip_name reuses the display name. SituationJobCareerTooltip also writes
			// tooltip_name, with a fixed key.
			args.Tun.Set<TunableBasic>("tooltip_name", PropGetter.GetObject(args.Compo, "Name"));
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Name", new TextPlug("Name"));

			// Only the description is multi-line; Name uses a single-line TextPlug.
			schema.Add("Description", new TextPlug("Description")
			{
				IsMultiLine = true
			});

			schema.Add("Icon", new ImagePlug
			{
				Label = "Icon"
			});
		}
	}

}
