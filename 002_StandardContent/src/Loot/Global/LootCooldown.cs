/*
 * Builds a loot cooldown out of existing parts: a commodity with a chosen maximum, a statistic
 * test on that commodity, and a "Set Statistic to Max" action. The test is registered through a
 * new GlobalLootTestConditions component on the same loot. When the loot runs, the max action
 * fills the commodity, and the shared test lets actions run only once the commodity compares less
 * than or equal. The component only creates other elements; everything happens in NewBuildScript's
 * Run, which must set up the commodity before the test and action copy its reference.
 */
using StandardContent.Commodities;
using StandardContent.Commodities.General;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Statistics;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Loot.Global;
using StandardContent.Loot.Statistics;
using Constructor.Scripts.StandardMethods;
using System.Collections.Generic;

namespace StandardContent.Loot.Global
{
	[AcceptedByElement(typeof(Loot))]
	public class LootCooldown : SelfGeneratorCompo, IBuildableCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a cooldown where when the loot actions are run, they will not run again until the cooldown expires.");

		public override string Label { get; } = "Cooldown";

		public override string Notice { get; } = "This works by adding a global test condition set, so actions with \"Ignore Global Test Conditions\" will ignore the cooldown.";

		protected override void SetupSchema(PropSchema schema)
		{
			// The commodity reference; extra items add a Cooldown field to it when the commodity
			// is created new.
			schema.Add(new RefSchemaItemCreator("Commodity", typeof(Commodity))
			{
				ExtraItems = GetCommodityExtraItems()
			});
			// Always a new condition set, since the build script fills it with its own statistic
			// test.
			schema.Add(new RefSchemaItemCreator("TestCondition", typeof(TestConditionSet))
			{
				Label = "Test Condition",
				Mode = RefSchemaItemCreator.TypeMode.New
			});
		}

		private IEnumerable<PropSchemaItem> GetCommodityExtraItems()
		{
			PropSchema schema = new PropSchema();

			// Shown only for a new commodity; minimum 0, steps of 60, default 720. With the
			// default, SetupCommodity gives the commodity a max value of 720.
			schema.Add("Cooldown", new IntegarPlug
			{
				Label = "Cooldown Duration",
				Minimum = 0,
				Increment = 60,
				DefaultValue = 720,
				CheckVisibility = CommonRefVisActions.MustBeNew
			});

			return schema.Items;
		}

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			// Everything is done by NewBuildScript; the component and parameter are not read.
			return new NewBuildScript();
		}

		public class NewBuildScript : BuildScript
		{
			protected override void Run()
			{
				// Creates the commodity first, with SetupCommodity applying the Cooldown value.
				// The test condition and max action below copy this same Commodity property.
				Compo.GenerateElement("Commodity", SetupCommodity);

				Element loot = GetElement();

				// Adds a GlobalLootTestConditions component to the loot, tied to the TestCondition
				// property, and takes its "Value" reference slot.
				ObjectProperty tcValueProp = loot.GenerateCompo(Compo.GetObjectProp("TestCondition"), false, CompoPlugReg.Get<GlobalLootTestConditions>()).GetObjectProp("Value");

				// Generates the condition set holding the statistic test; the cast is needed to
				// pass it as an element below.
				Element coolDownElement = (Element)Compo.GenerateElement("TestCondition", SetupTestCondition);

				// Points the global component's Value at the generated set, so the cooldown test
				// applies across the loot.
				RefSetterUtil.SetGeneratedExistingRef(tcValueProp, coolDownElement);

				Constructor.PropertyNodes.ObjectProperty statProp = Compo.GetObjectProp("Commodity");

				// Adds a "Set Statistic to Max" action to the loot and copies the commodity
				// reference into its Statistic. Running the loot then refills the cooldown
				// commodity.
				Component statComponent = loot.GenerateCompo(statProp, false, CompoPlugReg.Get<MaxStatisticAction>());

				CompoCloner.CloneProp(statProp, statComponent, "Statistic");
			}

			private void SetupCommodity(ObjectProperty property, Element element)
			{
				// Adds a max value component to the new commodity equal to the Cooldown field,
				// e.g. 720 stays 720.
				element.GenerateCompo(false, CompoPlugReg.Get<CommodityMaxValue>()).
					SetProp("MaxValue", Compo.GetObjectProp("Commodity").GetInt64Value("Cooldown"));
			}

			private void SetupTestCondition(ObjectProperty property, Element element)
			{
				// The generated condition set gets one StatisticTest, which checks the same
				// commodity as the max action.
				Component statComponent = element.GenerateCompo(property, false,
					CompoPlugReg.Get<StatisticTest>());

				CompoCloner.CloneProp(Compo.GetObjectProp("Commodity"), statComponent, "Statistic");

				// The test passes when the commodity has run down, that is once the cooldown has expired.
				statComponent.SetProp("Comparison", TestNumericalComparisonType.LessThanOrEqualTo);
			}
		}
	}
}
