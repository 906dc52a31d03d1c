/*
 * Supplies the reward's display name, description and icon, and writes each into both the XML
 * tuning and the SimData handler passed in args. OnSetup declares the three properties under the
 * ids that OnExport reads back, so the two must stay matched.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Actions.Rewards.General
{
    [AcceptedByElement(typeof(Reward))]
    public class RewardInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Reward UI Info";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("name", PropGetter.GetObject(args.Compo, "Name"));
            args.Tun.Set<TunableBasic>("icon", PropGetter.GetObject(args.Compo, "Icon"));
            // reward_description is a variant; enabling it and then setting its enabled branch
            // puts the description text inside that branch.
            args.Tun.Set<TunableVariant>(
                tunableName: "reward_description",
                value: "enabled"
                ).Set<TunableBasic>(
                    tunableName: "enabled",
                    value: PropGetter.GetObject(args.Compo, "Description")
                    );

            // SimData takes string-table keys rather than text, so the name is looked up through
            // STBLManager, and GetValueOrDefault writes the default value when no key is found.
            args.SimDataHandler.Write(112, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Name")).GetValueOrDefault());
            args.SimDataHandler.Write(128, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Description")).GetValueOrDefault());

            ObjectProp image = PropGetter.GetObject(args.Compo, "Icon");
            // The icon goes to SimData as the resource key the ImagePlug builds from the stored
            // property, not as the raw property object.
            args.SimDataHandler.WriteTGI(96, image.GetPlug<ImagePlug>().GetTunableValue(image));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Description", new TextPlug("Description") { IsMultiLine = true });
            schema.Add("Icon", new ImagePlug() { Label = "Icon" });
        }
    }
}
