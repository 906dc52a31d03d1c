using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.HelpPages;

namespace StandardContent.SocialInteractions.General {
	/// <summary>
	/// For ease of use, this will set the target_type to "TargetAndGroup," applying this interaction's effects to the entire group of Sims rather than just the targeted Sim provided that the originating Sim is in a group (of 3+ Sims)
	/// </summary>
	[AcceptedByElement(typeof(SocialInteraction), 0)]
	public class EffectEntireGroup : StandardCompoPlug, IExportableTuningCompo {
		/// <summary>
		/// This component has no settings, so the parameter is ignored and export always sets
		/// target_type to TARGET_AND_GROUP.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null) {
			return new StandardBuildScripts.SimpleTuningSetterScript("target_type", "TARGET_AND_GROUP");
		}

		public override HelpInfo CompoHelp { get; } = 
			HelpInfo.CreateSimple("If the Sim is in a social group with multiple Sims, the interaction will effect the entire group rather than just the target.");
		
		/// <summary>
		/// Group targeting alone does not reach every member. Loot meant for the whole group must
		/// also use Listeners as its participant.
		/// </summary>
		public override string Notice { get; } = "Loot actions that are intended to apply to the entire group should have \"Listeners\" as the participant rather than \"TargetSim\"";
		public override string Label { get; } = "Effect Entire Group";
	}
}
