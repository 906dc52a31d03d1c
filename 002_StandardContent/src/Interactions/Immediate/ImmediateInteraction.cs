/*
 * Defines an immediate super interaction element. Building runs the root component builder. Export
 * first lets the components write their tuning, then sets several fixed fields.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Interactions.Immediate
	{
	public class ImmediateInteraction : TuningPlug
		{
		public override List<string> PresetDirs { get; }

		public override void OnCreate(Element element, bool isGenerated)
			{
			}

		protected override void OnBuild(Element element)
			{
			RootComponentBuilder.Invoke(element, null);
			}

		protected override void Export(Element element, TuningHeader tuning)
			{
			ExportManager.ExportComponents(element, tuning);
			
			// These are set after the components export, so they are applied last: saving and
			// content score are disabled, the category tag list gains INVALID, the progress bar is
			// turned off and the target type is OBJECT.
			tuning.Set<TunableVariant>("_saveable", "disabled");
			tuning.Set<TunableVariant>("content_score", "disabled");
			tuning.Get<TunableList>("interaction_category_tags").Add<TunableBasic>("INVALID");
			tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
			tuning.Set<TunableEnum>("target_type", "OBJECT");
			}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
			{
			return new TuningTypeInfo()
				{
				Class = "ImmediateSuperInteraction", InstanceType = "interaction", Module = "interactions.base.immediate_interaction",
				};
			}

		public override string GroupLabel { get; } = "3: Advanced";
		public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple("Defines an interaction that can be performed immediately by clicking on a Sim.");
		public override string Label { get; } = "Immediate Interaction";
		}
	}
