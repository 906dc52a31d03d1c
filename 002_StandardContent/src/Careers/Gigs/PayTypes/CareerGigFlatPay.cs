/*
 * Gives a CareerGig a fixed payment, stored as one integer Amount with a default of 50 and a
 * minimum of 0. On export it selects the flat_amount form of the tuning's gig_pay variant and
 * writes Amount as its value.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Gigs.PayTypes
{
    /// <summary>
    /// The gig flat payment compound for this tuning plug.
    /// </summary>
    [AcceptedByElement(typeof(CareerGig))]
    public class CareerGigFlatPay : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Flat Pay";

        public override string GroupLabel { get; } = "Pay Types";

        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Picks the flat_amount branch of gig_pay and sets its value from Amount. For example,
            // an untouched component exports value 50.
            args.Tun.Set<TunableVariant>("gig_pay", "flat_amount").Get<TunableTuple>("flat_amount").Set<TunableBasic>("value", args.Compo.GetObject("Amount", true));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The "Amount" key must match the name OnExport reads. Minimum 0 sets the lower bound
            // for the pay.
            schema.Add(
                "Amount",
                new IntegarPlug()
                {
                    DefaultValue = 50,
                    Minimum = 0,
                }
            );
        }
    }
}
