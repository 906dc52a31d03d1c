/*
 * Adds the balloon list and the speech-bubble option to a balloon category. Balloons holds a list
 * of Value items, and on export it passes that list and the tuning to ExportCollectionCompos. Each
 * Value appends one entry to the tuning's balloons list with its icon key, an optional overlay and
 * a weight. SpeechBalloons only sets balloon_type to SPEECH when it is present.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Interactions.Balloons
	{
	[AcceptedByElement(typeof(BalloonCategory))]
	public class Balloons : StandardCompoPlug, ILegacyExportableTuningCompo
		{
		public ExportScript GetExportScript(Component component, object parameter = null)
			{
			// The optional parameter is forwarded unchanged, so whatever the caller passed reaches
			// the collection export.
			return new RelayExportScript(script => Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, null, parameter));
			}

		protected override void OnSetup(PropSchema schema)
			{
			schema.Add("Values", ListPlug.Create(typeof(Value)), null);
			}



		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
			{
			public ExportScript GetExportScript(Component component, object parameter = null)
				{
				return new RelayExportScript(script =>
					{
					// Each item adds a new tuple to balloons and selects its balloon_icon variant,
					// so several Values produce several entries.
					var listItem = script.Tuning.Get<TunableList>("balloons").Add<TunableTuple>(null)
						.SetVariant<TunableTuple>("item", "balloon_icon");
					listItem
						.SetVariant<TunableTuple>("icon", "resource_key")
						.Set<TunableBasic>("key", PropGetter.GetObject(script.Compo, "Value"));
					// The overlay is written only when Add Overlay is ticked; otherwise the
					// Overlay image is left out, even its default.
					if (PropGetter.GetValueAsBool(script.Compo, "AddOverlay"))
						listItem.Set<TunableBasic>("overlay", PropGetter.GetObject( script.Compo, "Overlay"));
					
					var weight = PropGetter.GetValueAsInt32(script.Compo, "Weight");
                    // Weight is written only when it differs from 1, the plug's default: a weight
                    // of 3 adds weight "3", and a weight of 1 adds nothing.
                    if (weight != 1)
						listItem.Set<TunableBasic>("weight", weight.ToString());
					});
				}

			protected override string GenerateLabel(Component component)
				{
				// The list row is labelled from the Value property through GetCommentOrValue.
				return PropGetter.GetCommentOrValue(component, "Value");
				}

			protected override void OnSetup(PropSchema schema)
				{
				schema.Add("Value", new ImagePlug(){Label = "Value"});
				schema.Add(new PropSchemaItem("Weight", new IntegarPlug(){Label = "Weight", DefaultValue = 1, Minimum = 0}));
				schema.Add("AddOverlay", new BooleanPlug(){Label = "Add Overlay"});
				schema.Add("Overlay", new ImagePlug()
					{
						Label = "Overlay",
						DefaultValue = new ImagePropValue(){DisplayPath = @"Icons\BG Headlines\headline_Prohibit ab4a67c934164fb1.png", InstanceKeyString = "2f7d0004:00000000:ab4a67c934164fb1"},
					}
				);
				}
			}
		public override string Label { get; } = "Balloons";
		}
	[AcceptedByElement(typeof(BalloonCategory))]
	public class SpeechBalloons : StandardCompoPlug, IExportableTuningCompo
		{
		public void OnExport(ExportScriptParams args, object parameter)
			{
			args.Tun.Set<TunableBasic>("balloon_type", "SPEECH");
			}
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple( "If this component is added, the balloons will be displayed using speech bubbles (as opposed to thought bubbles).");
		public override string Label { get; } = "Speech Balloons";
		}
	}
