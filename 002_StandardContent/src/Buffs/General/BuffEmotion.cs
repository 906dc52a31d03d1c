/*
 * Exports a buff's emotion and weight into both the tuning and the SimData record. A weight of 0
 * disables the export. A nonzero weight sets mood_type and mood_weight, writes the emotion
 * reference and the weight at fixed SimData offsets, and removes the visible tunable. BuffDuration
 * and BuffEmotionIncreaser read the same Emotion and Weight properties.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities.SpecialCases;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffEmotion : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(
			Component component,
			object parameter = null)
		{
			return new NewExportScript();
		}

		public class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				var weight = PropGetter.GetValueAsInt32(this.Compo, "Weight");
				// At weight 0 the buff keeps its visible tunable and gets no mood.
				if (weight == 0) return;
				this.Tuning.Set<TunableBasic>("mood_type", PropGetter.GetObject(this.Compo, "Emotion"));
				this.Tuning.Set<TunableBasic>("mood_weight", PropGetter.GetObject(this.Compo, "Weight"));
				this.SimDataHandler.Write(184, PropGetter.GetRefInt(this.Compo, "Emotion"));
				this.SimDataHandler.Write(192, PropGetter.GetValueAsInt32(this.Compo, "Weight"));
				this.Tuning.UnsetTunable("visible");

				// Only for this one emotion reference does the buff also get a tests_set holding a
				// single test set reference.
				if (PropGetter.GetRefInt(this.Compo, "Emotion") == 14638)
				{
					this.Tuning.Set<TunableVariant>("_add_test_set" ,"tests_set")
					    .Get<TunableList>("tests_set")
					    .Add<TunableList>()
					    .Add<TunableVariant>("test_set_reference")
					    .Set<TunableBasic>("test_set_reference", "34093");
				}
			}
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(
				new RefSchemaItemCreator("Emotion")
				{
					Label = "Emotion",
					PresetDirs = { "Mood" },
					DefaultInput = "14640 <<< Happy",
					DefaultType = RefTypes.Input
				});
			// Weight defaults to 1 and cannot go below 0, so 0 is the only value that makes the
			// export skip the emotion.
			schema.Add(
				"Weight",
				new IntegarPlug
				{
					Label = "Weight",
					DefaultValue = 1,
					Minimum = 0
				});
		}

		public override string Label { get; } = "Emotion";
	}
}
