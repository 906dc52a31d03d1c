/*
 * Holds the reward and salary increase a Sim gets for reaching full performance at the top level
 * of a track. Editing and building go through a reward reference handler, set up with a fixed auto
 * icon and a money reward range. On export the overmax tuning is written only when the track has
 * no Branches component. Otherwise CareerTrackBranches copies this component onto each branch it
 * generates.
 */
using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared.Utilities;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Utilities;

namespace StandardContent.Careers.Tracks.General
{
    [AcceptedByElement(typeof(CareerTrack))]
    public class CareerTrackOvermax : StandardCompoPlug, ILegacyExportableTuningCompo    {
        /// <summary>
        /// The reward property has id "Reward", includes money between 1000 and 2000, leaves out
        /// info and notification, and uses a fixed auto icon key.
        /// </summary>
        public RewardRefHandler RefHandler { get; } = new RewardRefHandler
        {
            AutoIcon = new ImagePropValue
            {
                InstanceKeyString = "2f7d0004:00000000:a6ed756af9cb04a1"
            },
            IncludeRewardMoney = true,
            IncludeInfo = false,
            PropId = "Reward",
            PropLabel = "Reward",
            IncludeNotification = false,
            MoneyMinValue = 1000,
            MoneyMaxValue = 2000
        };

        /// <summary>
        /// Building is fully delegated to the reward handler.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter) => (BuildScript)new RelayBuildScript((Action<BuildScript>)(script => this.RefHandler.OnBuild((IScriptParams)script)));

        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new RelayExportScript(script => {
                // Having a Branches component at all, even one with no entries, stops the overmax
                // tuning from being written.
                if (CompoFinderUtil.GetFirstCompo(script.Compo.GetParentElement(), CompoPlugReg.Get<CareerTrackBranches>()) != null)
                    return;

                // Setting the variant to "enabled" makes the tuple that receives the reward and
                // salary increase.
                var overmaxTuple = script.Tuning.Set<TunableVariant>("overmax", "enabled").Get<TunableTuple>("enabled");
                overmaxTuple.Set<TunableBasic>("reward", PropGetter.GetObject(script.Compo, "Reward"));
                overmaxTuple.Set<TunableBasic>("salary_increase", PropGetter.GetObject(script.Compo, "SalaryIncrease"));
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Salary increase defaults to 10, cannot go below 0 and changes in steps of 5.
            schema.Add("SalaryIncrease", new IntegarPlug()
            {
                Label = "Salary Increase",
                DefaultValue = 10,
                Minimum = 0,
                Increment = 5
            });
            schema.Add(this.RefHandler.OnSetupSchema());
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will receive a salary increase and a reward after reaching full performance when already at the top.");

        public override string Notice { get; } = "If this is not the final track in the career, Mod Constructor will copy this component to all branches generated using \"New Element\" instead of applying it to the one it's on.";

        public override string Label { get; } = "Overmax";
    }
}
