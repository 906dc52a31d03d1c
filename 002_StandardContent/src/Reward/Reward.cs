/*
 * Defines the reward element itself: building runs the root component builder, and export runs
 * every component's export script against the tuning. A SimData stream, loaded from
 * "SimData/SimReward.data", is handed to the component export as well. Once all components have
 * exported, that stream is queued as a separate resource that shares the tuning's instance key.
 * The tuning class is chosen by whether a HouseholdReward component exists.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Extensions;
using Constructor.GeneralUtilities;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;
using StandardContent.Reward.Types;
using Constructor.Components.DescriptionGenerator;
using StandardContent.Reward.General;

namespace StandardContent.Reward
{
	public class Reward : TuningPlug, IBuildableElement
	{
		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
		public override string GroupLabel { get; } = "Subordinate Types";
		public override string Label { get; } = "Reward";
		public override List<string> PresetDirs { get; } = new List<string>() { "Reward" };


		// Build
		public override void OnCreate(Element element, bool isGenerated)
		{
		}

		void IBuildableElement.Build(Element element)
		{
			RootComponentBuilder.Invoke(element);
		}


		// Export
		protected override void Export(Element element, Constructor.Tuning.Tuning tuning)
		{
			// The handler is passed into ExportComponents, so its stream is queued only after
			// every component has had its turn.
			var simDataHandler = new SimDataHandler("SimData/SimReward.data");
			ExportManager.ExportComponents(element, tuning, simDataHandler);
			var exportedInstanceID = tuning.InstanceKey;

			// The SimData resource reuses the tuning's instance key so the two belong together;
			// the last argument is an FNV-24 hash of InstanceType, which is "reward" here.
			ExportManager.Current.QueueTGIResource(
				simDataHandler.Stream,
				1415235194u,
				exportedInstanceID,
				FNVHasher.FNV24(tuning.InstanceType)
			);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
		{
			var typeInfo = new TuningTypeInfo()
			{
				Class = "SimReward",
				InstanceType = "reward",
				Module = "rewards.reward"
			};

			// The presence of any HouseholdReward component swaps only the class; the instance
			// type and module stay as set above.
			if (GeneralCompoGetter.GetFirst(element, true, CompoPlugReg.Get<HouseholdReward>()) != null)
			{
				typeInfo.Class = "HouseholdReward";
			}

			return typeInfo;
		}
	}
}
