/*
 * Holds a trait's name, description and icon and exports them twice, as tuning values and as
 * SimData fields. OnSetup declares the three properties, and OnExport reads them back. The name
 * goes into both display name tunables, while SimData gets string table keys and the icon's
 * resource key. GenerateSimple fills the three properties on an element's TraitInfo component
 * directly.
 */
using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs.General;

namespace StandardContent.Traits.General;

[AcceptedByElement(typeof(Trait))]
public class TraitInfo : StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Trait Info";

    [Obsolete]
    public static void GenerateSimple(Element element, string name, string description, object icon)
    {
        Component info = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<TraitInfo>());
        PropGetter.SetGenValue(info, "Name", name);
        PropGetter.SetGenValue(info, "Description", description);
        PropGetter.SetGenValue(info, "Icon", icon);
    }

    public void OnExport(ExportScriptParams args, object parameter)
    {
        // CAS menus
        args.Tun.Set<TunableBasic>("display_name", PropGetter.GetObject(args.Compo, "Name"));
        // The same Name property feeds both the regular and the gender-neutral display names.
        args.Tun.Set<TunableBasic>("display_name_gender_neutral", PropGetter.GetObject(args.Compo, "Name"));
        args.Tun.Set<TunableBasic>("icon", PropGetter.GetObject(args.Compo, "Icon"));
        args.Tun.Set<TunableBasic>("trait_description", PropGetter.GetObject(args.Compo, "Description"));
        
        // SimData
        args.SimDataHandler.Write(188, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Name")) ?? 0);
        // As with the name above, a text that has no string table key is written as 0.
        args.SimDataHandler.Write(232, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Description")) ?? 0);
        var iconProp = PropGetter.GetObject(args.Compo, "Icon");
        // The icon is converted through its ImagePlug into a tunable value and written as a TGI
        // field.
        args.SimDataHandler.WriteTGI(200, iconProp.GetPlug<ImagePlug>().GetTunableValue(iconProp));
    }

    protected override void OnSetup(PropSchema schema)
    {
        schema.Add("Name", new TextPlug("Name"));
        schema.Add("Description", new TextPlug("Description")
        {
            IsMultiLine = true
        });
        schema.Add("Icon", new ImagePlug
        {
            Label = "Icon"
        });
    }
}
