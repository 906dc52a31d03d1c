/*
 * Fills a picker drama node's tuning so that it schedules a chosen career gig. OnExport writes
 * mostly fixed values: the sim filter, a cooldown of 25, lower and upper bounds of 24 and 48,
 * disabling on pick for all sims, and one schedule entry with all seven days enabled and a
 * duration of 8. The user-set values are limited to the CareerGig reference, the scoring bucket
 * mapped by GetBucketString, and an optional minimum level that TuneLevelRequirement adds as a
 * visibility test.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Base;

namespace StandardContent.Careers.Gigs.DramaNode
{
	[AcceptedByElement(typeof(CareerGigPickerDramaNode))]
	public class CareerGigPickerDramaNodeCompo : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(ExportScriptParams args, object parameter)
		{
			// The filter id is a fixed constant and is not read from any property.
			args.Tun.Set<TunableVariant>("associated_sim_filter", "enabled")
				.Set<TunableBasic>("enabled", "213139");
			
			var behavior = args.Tun.Set<TunableVariant>("behavior", "schedule_career_gig").Get<TunableTuple>("schedule_career_gig");
			
			behavior.Set<TunableBasic>("allow_add_career", "True");
			behavior.Set<TunableBasic>("career_gig", PropGetter.GetObject(args.Compo, "CareerGig"));
			
			args.Tun.Set<TunableBasic>("cooldown", "25");
			
			var range = args.Tun.Get<TunableTuple>("min_and_max_times");
			range.Set<TunableBasic>("lower_bound", "24");
			range.Set<TunableBasic>("upper_bound", "48");
			
			args.Tun.Set<TunableEnum>("on_pick_behavior", "DISABLE_FOR_ALL_SIMS");
			
			// If Bucket holds a value that GetBucketString does not map, the bucket enum is set to
			// null.
			args.Tun.Set<TunableVariant>("scoring", "enabled").Get<TunableTuple>("enabled").Set<TunableEnum>("bucket", GetBucketString(args.Compo));
		
			// A single valid_times entry is added, and the day flags and duration below all apply
			// to that one entry.
			var times = args.Tun.Set<TunableVariant>("time_option", "schedule").Get<TunableTuple>("schedule").Get<TunableList>("valid_times").Add<TunableTuple>();
			
			var days = times.Get<TunableTuple>("days_available");
			days.Set<TunableBasic>("0 SUNDAY", "True");
			days.Set<TunableBasic>("1 MONDAY", "True");
			days.Set<TunableBasic>("2 TUESDAY", "True");
			days.Set<TunableBasic>("3 WEDNESDAY", "True");
			days.Set<TunableBasic>("4 THURSDAY", "True");
			days.Set<TunableBasic>("5 FRIDAY", "True");
			days.Set<TunableBasic>("6 SATURDAY", "True");
			
			times.Set<TunableBasic>("duration", "8");

			// Runs after the main fields and adds to visibility_tests only when Level is non-zero.
			TuneLevelRequirement(args);
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Career", typeof(Career))
			{
				DefaultType = RefTypes.Input,
				Mode = RefSchemaItemCreator.TypeMode.Automatic
			});
			
			schema.Add(new RefSchemaItemCreator("CareerGig", typeof(CareerGig))
			{
				DefaultType = RefTypes.Input,
				Mode = RefSchemaItemCreator.TypeMode.Automatic
			});
			
			schema.Add("Bucket", OptionPlug.CreateFromEnum("Bucket", typeof(CareerGigOddJobBuckets), 0));
			schema.Add("Level", new IntegarPlug{Label = "Minimum Level Required", DefaultValue = 0, Minimum = 0});
		}

		private void TuneLevelRequirement(ExportScriptParams args)
		{
			var level = PropGetter.GetValueAsInt32(args.Compo, "Level");
			
			// A Level of 0 means no requirement, so no visibility test list is created at all.
			if(level == 0)
				return;

			// Creates a new test set inside visibility_tests that holds one career_test, using a
			// fixed specific_career id and allowing invisible careers.
			var reference = args.Tun.Get<TunableList>("visibility_tests").Add<TunableList>()
				.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test")
				.Set<TunableVariant>("test_type", "career_reference").Get<TunableTuple>("career_reference");
			
			reference.Set<TunableBasic>("allow_invisible_careers", "True");

			reference.Set<TunableVariant>("career", "specific_career").Set<TunableBasic>("specific_career", "207004");
			
			// Only lower_bound is written. For example, Level 3 yields lower_bound "3", and no
			// upper bound is set here.
			reference.Set<TunableVariant>("user_level", "enabled").Get<TunableTuple>("enabled").Set<TunableBasic>("lower_bound", (level).ToString());
		}

		private string? GetBucketString(Component compo)
		{
			var value = PropGetter.GetValueAsObject(compo, "Bucket");
			// Only a uint value is mapped: 0 gives OddJob_Low, 1 gives OddJob_High and 2 gives
			// OddJob_VeryHigh, while any other number or a non-uint value falls through to null.
			if (value is uint u)
				switch (u)
				{
					case 0:
						return "OddJob_Low";
					case 1:
						return "OddJob_High";
					case 2:
						return "OddJob_VeryHigh";
				}

			return null;
		}

		public override string Label { get; } = "Career Gig Picker Drama Node";

		public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
	}
}
