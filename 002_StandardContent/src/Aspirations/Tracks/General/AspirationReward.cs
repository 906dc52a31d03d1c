/*
 * Attaches a reward to an aspiration track. Schema and build come from a RewardRefHandler set to
 * include a reward trait but no notification. Export writes the chosen reference to the reward
 * tuning entry, and writes its integer form to SimData offset 208.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;

namespace StandardContent.Aspirations.Tracks.General
{
  [AcceptedByElement(typeof(AspirationTrack), 0)]
  public class AspirationReward: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Reward on Completion";

    public RewardRefHandler RefHandler { get; } = new RewardRefHandler()
    {
      IncludeNotification = false,
      IncludeRewardTrait = true
    };

    public override BuildScript GetBuildScript(Component component, object parameter)
    {
      // The same handler instance serves both schema setup and build, so both use the same include
      // options.
      return new RelayBuildScript(script => //use default reference handling if any are added
      {
        RefHandler.OnBuild(script);
      });
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
        {
          script.Tuning.Set("reward", PropGetter.GetObject(script.Compo, "Value", true));
          script.SimDataHandler.Write(208, PropGetter.GetRefInt(script.Compo, "Value"));
        });
    }

    protected override void OnSetup(PropSchema schema)
    {
      schema.Add(RefHandler.OnSetupSchema());
    }
    
  }
}
