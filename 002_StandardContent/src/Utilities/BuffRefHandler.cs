using System.Collections.Generic;
using StandardContent.Buffs;
using StandardContent.Buffs.General;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Utilities {
	/// <summary>
	/// Reference property for a buff that can point at an existing buff or create a new one. The
	/// Include flags decide which extra fields the editor shows and which components a new buff
	/// gets.
	/// </summary>
	public class BuffRefHandler : RefPropHandler {
		/// <summary>
		/// If the emotion will be able to be changed, for example the "Distracted" emotion that triggers when a Sim eats
		/// </summary>
		public bool IncludeAddEmotionCategory { get; set; }
		
		/// <summary>
		/// If the buff's duration can be set
		/// </summary>
		public bool IncludeDuration { get; set; }
		
		/// <summary>
		/// If the buff will have an emotion, like "happy" or "lonely"
		/// </summary>
		public bool IncludeEmotion { get; set; }
		
		/// <summary>
		/// If the buff will have a visible name, description, and icon
		/// </summary>
		public bool IncludeInfo { get; set; }
		
		/// <summary>
		/// If the buff will have a custom reason text, shown under the name, like "(From Lots of Leads)"
		/// </summary>
		public bool IncludeReason { get; set; }

		
		/// <summary>
		/// Uses the typed Name text when present, and falls back to the generic reference label
		/// when it is null.
		/// </summary>
		public string GenerateLabel(Component component) {
			var obj = component.GetObjectProp(PropertyId);
			string label = obj.GetStringValue("Name", false);
			return label ?? GeneralRefUtil.GenerateLabel(obj);
		}
		
		protected override IEnumerable<PropSchemaItem> GetAdditionalSchemaItems() {
			var output = new List<PropSchemaItem>();
			
			// Reason is shown for any chosen buff, not only new ones, because HandleExport writes
			// it into the interaction's own buff tuple rather than into the new buff.
			if (IncludeReason) {
				output.Add(new PropSchemaItem("Reason", new TextPlug {
					Label = "Reason",
					CheckVisibility = CommonRefVisActions.MustNotBeNone,
					HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under the buff name, for example \"(From Custom Trait)\""),
				}));
			}
			
			// The keys added in this method must match the keys read back in the Setup methods and
			// HandleExport, or those reads find nothing.
			if (IncludeInfo) {
				output.Add(new PropSchemaItem("Name", new TextPlug {
					Label = "Name",
					CheckVisibility = CommonRefVisActions.MustBeNew,
				}));
				output.Add(new PropSchemaItem("Description", new TextPlug {
					Label = "Description",
					CheckVisibility = CommonRefVisActions.MustBeNew,
				}));
				output.Add(new PropSchemaItem("Icon", new ImagePlug {
					Label = "Icon",
					CheckVisibility = CommonRefVisActions.MustBeNew,
				}));
			}
			
			if (IncludeEmotion) {
				//emotion, the "mood" clips
				output.Add(new RefSchemaItemCreator("Emotion") {
					Label = "Emotion",
					CheckVisibility = CommonRefVisActions.MustBeNew,
					PresetDirs = { "Mood" },
					DefaultInput = "14640 <<< Happy",
					DefaultType = RefTypes.Tuning
				}.Create());
				
				//emotion weight
				output.Add(new PropSchemaItem("EmotionWeight", new IntegarPlug {
					Label = "Emotion Weight",
					DefaultValue = 0,
					Minimum = 0,
					CheckVisibility = CommonRefVisActions.MustBeNew,
				}));
			}
			
			if (IncludeDuration) {
				// With an increment of 60 the field steps by whole hours from the default: 240,
				// 300, 360.
				output.Add(new PropSchemaItem("Duration", new IntegarPlug {
					Label = "Duration",
					DefaultValue = 240,  //4 hours, default for buffs created from interactions
					CheckVisibility = CommonRefVisActions.MustBeNew,
					Minimum = 0,
					Increment = 60,  //1 hour
				}));
				
				// This option is only offered together with duration, since its value is stored on
				// the BuffDuration component.
				if (IncludeAddEmotionCategory) {
					output.Add(new PropSchemaItem("AddEmotionCategory", new BooleanPlug {
						Label = "Add Emotion Category",
						DefaultValue = true,
						CheckVisibility = CommonRefVisActions.MustBeNew,
						HelpInfo = HelpInfo.CreateSimple("If checked, interactions that effect emotions, like \"Cry Under Sheets\" will effect this buff. If unchecked, those emotions will have no effect. This will have no effect if the buff doesn't have an emotion assigned."),
					}));
				}
			}

			return output;
		}
		
		/// <summary>
		/// Every export writes the chosen buff as buff_type. The reason is written as the "enabled"
		/// variant only when the reason field exists.
		/// </summary>
		protected override void HandleExport(ExportScript script, TuningPart tuningPart, string exportString) {
			var obj = script.Compo.GetObjectProp(PropertyId);
			var buff = tuningPart.Get<TunableTuple>("buff");
			
			//export the information
			buff.Set<TunableBasic>("buff_type", obj);
			if (IncludeReason) {
				buff.SetVariant<TunableBasic>("buff_reason", obj.GetObjectProp("Reason"), "enabled");
			}
		}
		
		/// <summary>
		/// Runs only when a new buff is created. Each enabled group of fields adds its own
		/// component to the new element.
		/// </summary>
		protected override void SetupNewElement(BuildScript script, ObjectProperty property, Element element) {
			if (IncludeInfo) {
				SetupNewBuffInfo(script, element);
			}
			
			if (IncludeEmotion) {
				SetupNewBuffEmotion(script, element);
			}
			
			if (IncludeDuration) {
				SetupNewBuffDurationInfo(script, element);
			}
		}
		
		private void SetupNewBuffDurationInfo(BuildScript script, Element element) {
			//find the components
			var duration = element.GenerateCompo(true, CompoPlugReg.Get<BuffDuration>());
			var prop = script.Compo.GetObjectProp(PropertyId);
			
			//set the duration
			var durValue = prop.GetObjectValue("Duration");
			duration.SetProp("Value", durValue);
			duration.SetProp("AddEmotionCategory", prop.GetObjectValue("AddEmotionCategory"));
		}

		/// <summary>
		/// Emotion is copied as a whole reference property, while the weight is set as a plain
		/// generated value.
		/// </summary>
		private void SetupNewBuffEmotion(BuildScript script, Element element) {
			//find the components
			var emotion = element.GenerateCompo(true, CompoPlugReg.Get<BuffEmotion>());
			var prop = script.Compo.GetObjectProp(PropertyId);
			
			//get the emotion and weight, set
			CompoCloner.CloneProp(prop.GetObjectProp("Emotion"), emotion, "Emotion");
			emotion.GetObjectProp("Weight").SetGeneratedValue(prop.GetObjectValue("EmotionWeight"));
		}
		
		private void SetupNewBuffInfo(BuildScript script, Element element) {
			//find the components
			var info = element.GenerateCompo(true, CompoPlugReg.Get<BuffInfo>());
			var prop = script.Compo.GetObjectProp(PropertyId);

			//set the name, description, and icon
			info.GetObjectProp("Name").SetGeneratedValue(prop.GetObjectValue("Name"));
			info.GetObjectProp("Description").SetGeneratedValue(prop.GetObjectValue("Description"));
			info.GetObjectProp("Icon").SetGeneratedValue(prop.GetObjectValue("Icon"));
		}

		/// <summary>
		/// References made through this handler, and elements it creates, are of type Buff.
		/// </summary>
		protected override System.Type PlugOption { get; } = typeof(Buff);
	}
}
