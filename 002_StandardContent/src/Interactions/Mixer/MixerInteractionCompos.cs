/*
 * Supplies components for mixer and social interactions. OccasionalEvent makes a mixer hidden,
 * allowed from the world but not user directed. It exports its loot list and writes fixed flags,
 * tags and a sub-action weight. When an animation is chosen, it wires that animation into a single
 * outcome. Each of its Value items appends its loot's export strings to the loot_list of that
 * outcome. LockoutTimeInitial and LockoutTime each enable an interval and copy the min and max
 * wait times into lower_bound and upper_bound.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Interactions.Mixer
	{
	[AcceptedByElement(typeof(MixerInteraction))]
	public class OccasionalEvent : StandardCompoPlug, ILegacyExportableTuningCompo
		{
		public ExportScript GetExportScript(Component component, object parameter = null)
			{
			return new RelayExportScript(script =>
				{
				// Loot is exported first, through the Loot list's Value components, before the
				// fixed fields below.
				Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(script.Compo, "Loot", script.Tuning);
				script.Tuning.Set<TunableBasic>("allow_from_world", "True");
				script.Tuning.Set<TunableBasic>("allow_user_directed", "False");
				script.Tuning.Set<TunableVariant>("basic_focus", "do_not_change_focus");
				var tags = script.Tuning.Get<TunableList>("interaction_category_tags");
				tags.Add<TunableEnum>("Interaction_Mixer");
				tags.Add<TunableEnum>("Interaction_All");
				script.Tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
				var sub_action = script.Tuning.Get<TunableTuple>("sub_action");
				sub_action.Set<TunableBasic>("base_weight", "5");
				sub_action.Set<TunableEnum>("mixer_group", "IDLES");
				script.Tuning.Set<TunableEnum>("target_type", "ACTOR");
				script.Tuning.Set<TunableBasic>("visible", "False");
				var animationPath = PropGetter.GetObject(script.Compo, "Animation");
				// With no animation chosen the method stops here, so the loot, tags and flags
				// above are still exported but no animation_ref is written.
				if (animationPath == null) return;
				script.Tuning.SetVariant<TunableTuple>("outcome", "single").Get<TunableTuple>("actions").SetVariant<TunableTuple>("animation_ref", "enabled").Set<TunableBasic>("factory", animationPath);
				}
			);
			}

		protected override void OnSetup(PropSchema schema)
			{
			schema.Add("Loot", ListPlug.Create(typeof(Value), typeof(Actions.Loot.Loot), new ListPlugBuildOptions(){ShouldAutoBuild = true}), null);
			// The Animation reference defaults to a new Animation element rather than an existing
			// one, and its presets come from the Animation folder.
			schema.Add(new RefSchemaItemCreator("Animation", typeof(Animations.Animation))
				{ 
				Label = "Animation",
				DefaultType = RefTypes.New,
				PresetDirs = { "Animation"},
				ShouldAutoBuild = true
				}
			);
			}



		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
			{
			public ExportScript GetExportScript(Component component, object parameter = null)
				{
				return new ValueExportScript();
				}

			protected override void OnSetup(PropSchema schema)
				{
				// Each list item holds one reference to a Loot element.
				schema.Add(new RefSchemaItemCreator("Value", typeof(Actions.Loot.Loot)){ShouldAutoBuild = true});
				}

			
			/// <summary>
			/// Runs for each Loot list item: it selects the single outcome and appends the
			/// referenced loot's export strings to actions.loot_list. This is the same outcome
			/// variant OccasionalEvent uses for its animation_ref.
			/// </summary>
			public class ValueExportScript : ExportScript
				{
				protected override void Run()
					{
					Tuning.SetVariant<TunableTuple>("outcome", "single").Get<TunableTuple>("actions").Get<TunableList>("loot_list").AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(Compo, "Value")));
					}
				}
			}

		public override string GroupLabel { get; } = "■ Outcomes";
		public override string Label { get; } = "Occasional Event";
		}
	

	[AcceptedByElement(typeof(MixerInteraction))]
	[AcceptedByElement(typeof(Social.SocialInteraction))]
	public class LockoutTimeInitial : StandardCompoPlug, ILegacyExportableTuningCompo
		{
		  public ExportScript GetExportScript(Component component, object parameter = null)
			{
			// The relay is built now but only runs at export, reading the bounds from script.Compo
			// at that point.
			var initialWait = new RelayExportScript(script =>
				 {
				 var interval = script.Tuning.SetVariant<TunableTuple>("lock_out_time_initial", "enabled")
					 .Get<TunableTuple>("interval");
				 // The bounds are written as stored; with the defaults this gives an interval of
				 // 240 to 480.
				 interval.Set<TunableBasic>("lower_bound", PropGetter.GetObject(script.Compo, "LowerBound"));
				 interval.Set<TunableBasic>("upper_bound", PropGetter.GetObject(script.Compo, "UpperBound"));
				 }
			  );
			  return initialWait;
			}

		   protected override void OnSetup(PropSchema schema)
			  {
			  // Both bounds start at 240 and 480, step by 60 and can't go below 0.
			  schema.Add("LowerBound", new IntegarPlug(){Label = "Min Wait Time", DefaultValue = 240, Minimum = 0, Increment = 60});
			  schema.Add(new PropSchemaItem("UpperBound", new IntegarPlug(){Label = "Max Wait Time", DefaultValue = 480, Minimum = 0, Increment = 60}));
			  }

		public override string Label { get; } = "Initial Wait Time";
		}
	

	[AcceptedByElement(typeof(MixerInteraction))]
	[AcceptedByElement(typeof(Social.SocialInteraction))]
	public class LockoutTime : StandardCompoPlug, ILegacyExportableTuningCompo
		{
		 public ExportScript GetExportScript(Component component, object parameter = null)
			{
			var wait = new RelayExportScript(script =>
				 {
				 // Same shape as LockoutTimeInitial but under lock_out_time, so the two components
				 // fill separate fields on the same interaction.
				 var interval = script.Tuning.SetVariant<TunableTuple>("lock_out_time", "enabled")
					 .Get<TunableTuple>("interval");
				 interval.Set<TunableBasic>("lower_bound", PropGetter.GetObject(script.Compo, "LowerBound"));
				 interval.Set<TunableBasic>("upper_bound", PropGetter.GetObject(script.Compo, "UpperBound"));
				 }
			  );
			  return wait;
			}
			
		protected override void OnSetup(PropSchema schema)
			{
			// The defaults give a wait interval of 360 to 1440, in steps of 60.
			schema.Add("LowerBound", new IntegarPlug(){Label = "Min Wait Time", DefaultValue = 360, Minimum = 0, Increment = 60}, null);
			schema.Add("UpperBound", new IntegarPlug(){Label = "Max Wait Time", DefaultValue = 1440, Minimum = 0, Increment = 60}, null);
			}
			
		public override string Label { get; } = "Wait Time";
		}
	}
