/*
 * Attaches a promotion reward reference to a career level. A single RewardRefHandler supplies the
 * schema item, handles the build step and carries the auto icon and reward-money settings. Export
 * copies the "Value" reference into promotion_reward.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using StandardContent.Statistics;

namespace StandardContent.Careers.Levels.General
{
  [AcceptedByElement(typeof (CareerLevel))]
  public class CareerPromotionReward : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Promotion Reward";

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will receive this reward when being promoted TO the career level (not from). It usually includes bonus money.");

    /// <summary>
    /// OnSetup and the build script share this one instance, so both see the same settings.
    /// AutoIcon is given as a fixed instance key string.
    /// </summary>
    public RewardRefHandler RefHandler { get; } = new RewardRefHandler()
    {
      AutoIcon = new ImagePropValue()
      {
        InstanceKeyString = "2f7d0004:00000000:a6ed756af9cb04a1"
      },
      IncludeRewardMoney = true
    };

    public override BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script => this.RefHandler.OnBuild(script));

    /// <summary>
    /// Reads "Value", so the handler's schema item must be stored under that key for the export to
    /// find it.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => script.Tuning.Set<TunableBasic>("promotion_reward", PropGetter.GetObject(script.Compo, "Value")));

    protected override void OnSetup(PropSchema schema) => schema.Add(this.RefHandler.OnSetupSchema());
  }
}
