/*
 * Gives an objective set its name, description and icon. OnExport checks the parent element first.
 * Career objective sets have everything placed inside the _display_data tuple by OnExportCareer.
 * Other sets get display_name and descriptive_text in the tuning plus string-table keys in
 * SimData, with no icon. OnSetup declares the property ids that both export paths read.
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
using System.Collections.Generic;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    public class ObjectiveSetInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component allows you to set the name and description. This is only needed for sets that are displayed in the UI, such as for aspiration levels.");
        public override string Label { get; } = "Objective Set Info";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Description", new TextPlug("Description") { IsMultiLine = true, Notice = "Although aspiration objectives have descriptions, they don't appear to be displayed anywhere. The description is displayed as a tooltip for the \"Career Objective Set Dialog\" loot action." });
            schema.Add("Icon", new ImagePlug() { Notice = "This is displayed using the \"Career Objective Set Dialog\" loot action. This value is completely ignored for non-career objective sets." });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The early return keeps career sets from also receiving the plain fields and the
            // SimData writes.
            if (args.Compo.GetParentElement().Plug is CareerObjectiveSetElement)
            {
                OnExportCareer(args);
                return;
            }

            // The icon is not written on this path, as the Icon notice says.
            args.Tun.Set<TunableBasic>("descriptive_text", PropGetter.GetObject(args.Compo, "Description"));
            args.Tun.Set<TunableBasic>("display_name", PropGetter.GetObject(args.Compo, "Name"));
            // Name and description go to SimData as string-table keys looked up through
            // STBLManager, and a key that is not found writes the default value.
            args.SimDataHandler.Write(100, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Name")).GetValueOrDefault());
            args.SimDataHandler.Write(96, STBLManager.I.GetKey(PropGetter.GetObject(args.Compo, "Description")).GetValueOrDefault());
        }

        private void OnExportCareer(ExportScriptParams args)
        {
            // Enabling _display_data and taking its enabled tuple gives the container that all
            // four display settings are written into.
            TunableTuple instanceData = args.Tun.Set<TunableVariant>(
                tunableName: "_display_data",
                value: "enabled"
            ).Get<TunableTuple>("enabled");

            // The description display is explicitly disabled, and the description text is used as
            // the tooltip further down instead.
            instanceData.Set<TunableVariant>(
                tunableName: "instance_display_description",
                value: "disabled"
            );

            // Each enabled field follows the same pattern: enable the variant, then set its
            // enabled branch to the property value.
            instanceData.Set<TunableVariant>(
                tunableName: "instance_display_icon",
                value: "enabled"
            ).Set<TunableBasic>(
                tunableName: "enabled",
                value: PropGetter.GetObject(args.Compo, "Icon")
            );

            instanceData.Set<TunableVariant>(
                tunableName: "instance_display_name",
                value: "enabled"
            ).Set<TunableBasic>(
                tunableName: "enabled",
                value: PropGetter.GetObject(args.Compo, "Name")
            );

            instanceData.Set<TunableVariant>(
                tunableName: "instance_display_tooltip",
                value: "enabled"
            ).Set<TunableBasic>(
                tunableName: "enabled",
                value: PropGetter.GetObject(args.Compo, "Description")
            );
        }
    }
}
