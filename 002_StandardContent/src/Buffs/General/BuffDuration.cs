/*
 * Gives a buff a maximum duration and can tag it with its emotion's category. GenerateSimple fills
 * both settings on an element from code. Export writes nothing when the duration is 0. Otherwise
 * it enables _temporary_commodity_info with max_duration, and adds the emotion's category to that
 * same tuple if the checkbox is on and the parent element's BuffEmotion has a positive weight.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities.SpecialCases;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffDuration : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(
			Component component,
			object parameter = null)
		{
			return new NewExportScript();
		}

		/// <summary>
		/// Obtains the Duration component on the element and overwrites its Value and
		/// AddEmotionCategory settings, so a second call replaces the earlier values.
		/// </summary>
		public static void GenerateSimple(Element element, int duration, bool addEmotionCategory)
		{
			var component =
				CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<BuffDuration>());
			PropGetter.SetGenValue(
				component,
				"Value",
				duration);
			PropGetter.SetGenValue(
				component,
				"AddEmotionCategory",
				addEmotionCategory);
		}

		public class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// A zero duration exports nothing at all, including no emotion category, even when
				// AddEmotionCategory is checked.
				if (PropGetter.GetValueAsInt32(this.Compo, "Value") == 0) return;
				this.AddDuration();

				var emotionComponent = CompoFinderUtil.GetFirstCompo(
					this.Compo.GetParentElement(),
					CompoPlugReg.Get<BuffEmotion>(),
					true);
				// All three conditions must hold: an emotion component exists, the option is on,
				// and the weight is above 0. This matches BuffEmotion, which exports no mood at
				// weight 0.
				if (emotionComponent != null
				    && PropGetter.GetValueAsBool(this.Compo, "AddEmotionCategory")
				    && PropGetter.GetValueAsInt64(emotionComponent, "Weight") > 0)
				{
					this.AddEmotionCategory(emotionComponent);
				}
			}

			private void AddDuration()
			{
				this.Tuning.SetVariant<TunableTuple>("_temporary_commodity_info", "enabled")
				    .Set<TunableBasic>(
					    "max_duration",
					    PropGetter.GetObject(this.Compo, "Value"));
			}

			private void AddEmotionCategory(Component emotionComponent)
			{
				var category = CommodityCategories.GetEmotionCategory(
					PropGetter.GetRefInt(emotionComponent, "Emotion"));
				// An emotion with no known category adds nothing, and the categories list is never
				// touched.
				if (category == null) return;
				this.Tuning.SetVariant<TunableTuple>("_temporary_commodity_info", "enabled")
				    .Get<TunableList>("categories")
				    .Add<TunableEnum>(category);
			}
		}

		protected override void OnSetup(PropSchema schema)
		{
			// The duration steps by 60 in the editor, starts at 240 and cannot go below 0.
			schema.Add(
				"Value",
				new IntegarPlug
				{
					Label = "Value",
					Minimum = 0,
					Increment = 60,
					DefaultValue = 240
				});
			schema.Add(
				"AddEmotionCategory",
				new BooleanPlug
				{
					Label = "Add Emotion Category",
					DefaultValue = true,
					HelpInfo = HelpInfo.CreateSimple(
						@"If checked, interactions that effect emotions, like ""Cry Under Sheets"" will effect this buff. " +
						@"If unchecked, those emotions will have no effect. This will have no effect if the buff doesn't have an emotion assigned."),
				});
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
			@"The buff will last for the set duration. This has no effect on buffs that are attached to other resources (commodities, trait core buffs, proximity buffs, broadcasters, etc.)");

		public override string Label { get; } = "Duration";
	}
}
