/*
 * Exports a career event's test condition sets and ties every set to a career and level range.
 * OnExport first lets TestConditionListUtil write the sets from the Values collection into the
 * tuning's tests list, then appends a career_test to each set it finds. If no set was written, one
 * new set holding only that career test is added instead. The career comes from a sibling
 * CareerEventInfo component, and the level range comes from this component's MinCareerLevel and
 * MaxCareerLevel.
 */
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Events.General;
using StandardContent.Shared;
using StandardContent.TestConditions;

namespace StandardContent.Careers.Events.TestConditions
{
	[AcceptedByElement(typeof(CareerEvent))]
	public class CareerEventTestConditions : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(ExportScriptParams args, object parameter)
		{
			// Per the Values help text, one passing set is enough but every condition inside it
			// must pass, so the career test has to sit inside each set to restrict every path.
			void AddCareerLevelRestriction(TunableList list)
			{
				var careerReference = list.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test")
					.Set<TunableVariant>("test_type", "career_reference").Get<TunableTuple>("career_reference");

				var specificCareer = careerReference.Set<TunableVariant>("career", "specific_career");

				var eventInfo = args.Compo.GetSibling(true, CompoPlugReg.Get<CareerEventInfo>());
				
				// Without a CareerEventInfo sibling, the specific_career variant is still selected
				// but no career value is written into it.
				if (eventInfo is not null)
					specificCareer.Set<TunableBasic>("specific_career", PropGetter.GetObject(eventInfo, "Career"));

				RangeUtil.OnExport(careerReference.Set<TunableVariant>("user_level", "enabled").Get<TunableTuple>("enabled"),
					PropGetter.GetValueAsInt32(args.Compo, "MinCareerLevel"), PropGetter.GetValueAsInt32(args.Compo, "MaxCareerLevel"));
			}

			var allTests = args.Tun.Get<TunableList>("tests");
			
			TestConditionListUtil.OnExport(PropGetter.GetCollection(args.Compo, "Values"), new TestConExportParams(allTests));
			
			if (allTests.ChildTunables.Any())
			{
				foreach (var childTunable in allTests.ChildTunables)
				{
					// Each child is cast to TunableList, so every entry TestConditionListUtil adds
					// to tests must be a list.
					AddCareerLevelRestriction((TunableList)childTunable);
				}
			}
			else
			{
				// Example: if Values yields two sets, both get the career test; if it yields none,
				// this branch creates a single set so the level range still applies.
				AddCareerLevelRestriction(allTests.Add<TunableList>());
			}
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("Values", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.", true));
			schema.Add("MinCareerLevel", new IntegarPlug {Label = "Minimum Career Level", DefaultValue = 0});
			schema.Add("MaxCareerLevel", new IntegarPlug {Label = "Maximum Career Level (0 = No Restriction)", DefaultValue = 0});
		}

		public override string GroupLabel { get; } = "Test Conditions";

		public override string Label { get; } = "Test Condition Sets";
	}
}
