/*
 * Gives a Loot a cooldown by generating supporting elements, not by exporting tuning of its own.
 * NewBuildScript first generates the "Commodity" element, whose max value is the chosen cooldown.
 * It then generates a test condition set that compares that commodity with an Equal comparison,
 * and attaches it as the "Value" of a GlobalLootTestConditions compo owned by the loot. Last, it
 * adds a MaxStatisticAction on the loot whose "Statistic" is cloned from the same commodity
 * reference.
 */
using System;
using System.Collections.Generic;
using Constructor.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Interfaces;
using Constructor.Registry;
using StandardContent.Actions.Loot.Statistics;
using StandardContent.Commodities.General;
using StandardContent.Commodities;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Statistics;
using StandardContent;
using StandardContent.Shared;
using Constructor.PropertyNodes;

namespace StandardContent.Actions.Loot.Global
{
	[AcceptedByElement(typeof(Loot), 1)]
	public class LootCooldown : SelfGeneratorCompoBase
	{
		///<inheritdoc/>
		public override string Label { get; } = "Cooldown";
		///<inheritdoc/>
		public override string Notice { get; } = "This works by adding a global test condition set, so actions with \"Ignore Global Test Conditions\" will ignore the cooldown.";
		///<inheritdoc/>
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a cooldown where when the loot actions are run, they will not run again until the cooldown expires.");


		///<inheritdoc/>
		public override BuildScript GetBuildScript(Component component, object? parameter)
		{
			return new NewBuildScript();
		}

		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Commodity", typeof(Commodity))
			{
				ExtraItems = GetCommodityExtraItems()
			});
			schema.Add(new RefSchemaItemCreator("TestCondition", typeof(TestConditionSet))
			{
				Label = "Test Condition",
				Mode = RefSchemaItemCreator.TypeMode.Automatic
			});
		}

		private IEnumerable<PropSchemaItem> GetCommodityExtraItems()
		{
			var s = new PropSchema();
			// Extra field on the commodity reference, whose visibility is checked by MustBeNew. It
			// steps by 60 from a default of 720, so one click up gives 780, and it cannot go below
			// 0.
			s.Add("Cooldown", new IntegarPlug
			{
				Label = "Cooldown Duration",
				Minimum = 0,
				Increment = 60,
				DefaultValue = 720,
				CheckVisibility = CommonRefVisActions.MustBeNew
			});
			return s.Items;
		}


		///<inheritdoc/>
		public class NewBuildScript : BuildScript
		{
			///<inheritdoc/>
			protected override void Run()
			{
				Compo.GenerateElement("Commodity", SetupCommodity);
				var element = GetElement();
				// Gets the loot's owned GlobalLootTestConditions compo for the "TestCondition"
				// property and sets its "Value" to the newly generated set. C# evaluates arguments
				// left to right, so the compo is looked up before GenerateElement runs
				// SetupTestCondition.
				ExistingRefType.SetGenElement(PropGetter.GetObject(element.GetOwnedCompo(PropGetter.GetObject(Compo, "TestCondition"), (CompoPlugReg.Get<GlobalLootTestConditions>()!), false), "Value"), Compo.GenerateElement("TestCondition", SetupTestCondition));
				var commodityProp = PropGetter.GetObject(Compo, "Commodity");
				var targetProp = element.GetOwnedCompo(commodityProp, CompoPlugReg.Get<MaxStatisticAction>()!, false);
				commodityProp.CloneProp(targetProp, "Statistic");
			}

			private void SetupCommodity(ObjectProp property, Element element)
			{
				// The cooldown is read as Int64 and becomes the commodity's MaxValue, so the
				// default 720 gives a MaxValue of 720.
				element.GetUnownedCompo(false, (CompoPlugReg.Get<CommodityMaxValue>()!)).SetGenValue("MaxValue", PropGetter.GetValueAsInt64(PropGetter.GetObject(Compo, "Commodity"), "Cooldown"));
			}
			private void SetupTestCondition(ObjectProp property, Element element)
			{
				var targetProp = element.GetOwnedCompo(property, CompoPlugReg.Get<StatisticTest>()!, false);
				PropGetter.GetObject(Compo, "Commodity").CloneProp(targetProp, "Statistic");
				targetProp.SetGenValue("Comparison", (uint)ThresholdUtil.ComparisonOptions.Equal);
			}
		}
	}
}
