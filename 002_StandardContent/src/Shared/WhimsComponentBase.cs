/*
 * Shared base for whims components, where subclasses supply only a cooldown timer and a priority.
 * Building hands both numbers to a WhimsComponentBuildScript. Export writes the referenced whim
 * set as the "enabled" case of the "whim_set" variant. The schema offers three items: a list of
 * WhimSetWhims.Value entries with SituationGoal presets, a reason text, and a WhimSetObjectiveless
 * reference in SimId mode.
 */
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.WhimSets;

namespace StandardContent.Shared
{
	public abstract class WhimsComponentBase : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override string Label { get; } = "Whims";
		public abstract int CooldownTimer { get; }
		public abstract int Priority { get; }
		
		
		public BuildScript GetBuildScript(Component component, object parameter)
		{
			// The abstract properties are read each time a build script is made, so a subclass's
			// values flow into the build step.
			return new WhimsComponentBuildScript { Priority = Priority, CooldownTimer = CooldownTimer };
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script => 
			{
				// Only the WhimSet reference is written here; the reference value lands in the
				// "enabled" case of "whim_set".
				script.Tuning.SetVariant<TunableBasic>("whim_set", script.Compo.GetObjectProp("WhimSet", true), "enabled");
			});
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(new ListItemCreator("Values")
			{
				Plugs = new[] { CompoPlugReg.Get<WhimSetWhims.Value>() },
				PresetDirectories = { "SituationGoal" },
			});

			// New components start with "(From Modded Content)" as the reason text.
			schema.Add("WhimReason", new TextPlug()
			{
				Label = "Whim Reason",
				DefaultValue = "(From Modded Content)"
			});

			schema.Add(new RefSchemaItemCreator("WhimSet", typeof(WhimSetObjectiveless))
			{
				Mode = RefSchemaItemCreator.TypeMode.SimId,
				Label = "Whim Set"
			});
		}
	}
}
