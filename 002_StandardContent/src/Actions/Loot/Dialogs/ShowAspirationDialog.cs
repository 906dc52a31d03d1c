/*
 * Defines a loot action that shows an aspiration progress dialog listing career objective sets.
 * OnExport hands LootUtil.ExportAction a notification_and_dialog action whose tuple is filled with
 * the dialog settings. These are the objective set references, a small title option, the chosen
 * icon as both main and secondary icon, Actor as the icon override participant, fixed progress
 * description keys, the text and the title. The schema supplies Title, Text, Icon and the
 * ObjectiveSets list, whose Value items reference a CareerObjectiveSetElement and default to new
 * references.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Aspirations;
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Shared;
using System;

namespace StandardContent.Actions.Loot.Dialogs
{
    [AcceptedByElement(typeof(Loot))]
    public class ShowAspirationDialog : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            LootUtil.ExportAction(args, "notification_and_dialog", new Action<TunableTuple>((actionTun) =>
            {
                // Set picks the aspiration_progress branch of the variant and Get opens the tuple
                // of the same name. Every nested variant below is filled the same way.
                var dialog = actionTun.Set<TunableVariant>("dialog", "aspiration_progress").Get<TunableTuple>("aspiration_progress");
                // Each entry in ObjectiveSets is written as a reference string under aspirations.
                dialog.ListReferenceExportStrings("aspirations", PropGetter.GetCollection(args.Compo, "ObjectiveSets"));
                dialog.Get<TunableList>("dialog_options").Add<TunableEnum>("SMALL_TITLE");
                // Icon
                dialog.Set<TunableVariant>("icon", "enabled").Set<TunableVariant>("enabled", "resource_key").Get<TunableTuple>("resource_key")
                    .Set<TunableBasic>("key", PropGetter.GetObject(args.Compo, "Icon"));
                // The icon override participant is fixed to Actor rather than taken from the
                // schema.
                dialog.Set<TunableVariant>("icon_override_participant", "enabled").Set<TunableEnum>("enabled", "Actor");
                // Progress Description
                var progressTuple = dialog.Set<TunableVariant>("progress_description", "enabled").Get<TunableTuple>("enabled");
                // The complete and incomplete descriptions use fixed hex values, not schema
                // fields, so they are the same in every exported dialog.
                progressTuple.Set<TunableBasic>("complete", "0x2C7C79D1");
                progressTuple.Set<TunableBasic>("incomplete", "0x4BA1C0C0");
                // Secondary Icon
                dialog.Set<TunableVariant>("secondary_icon", "enabled").Set<TunableVariant>("enabled", "resource_key").Get<TunableTuple>("resource_key")
                    .Set<TunableBasic>("key", PropGetter.GetObject(args.Compo, "Icon"));
                dialog.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", PropGetter.GetObject(args.Compo, "Text"));
                dialog.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", PropGetter.GetObject(args.Compo, "Title"));
                // The action's own text is set to no_text; the visible text lives inside the
                // dialog.
                actionTun.Set<TunableVariant>("text", "no_text");
            }));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Title", new TextPlug("Title")
            {
                DefaultValue = "Progress",
            });
            schema.Add("Text", new TextPlug("Text")
            {
                DefaultValue = "Complete All Objectives to Progress",
            });
            schema.Add("Icon", new ImagePlug());
            schema.Add("ObjectiveSets", ListPlug.Create(typeof(Value), typeof(CareerObjectiveSetElement), new ListPlugBuildOptions()
            {
                Label = "Objective Sets",
                ShouldAutoBuild = true
            }));
        }

        public class Value : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(global::StandardContent.Aspirations.ObjectiveSets.CareerObjectiveSetElement))
                {
                    DefaultType = RefTypes.New
                });
            }
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Displays a dialog containing objectives like the one used by the Scout afterschool activity.");
        public override string GroupLabel { get; } = "Dialogs";
        public override string Label { get; } = "Career Objective Set Dialog (Scout Badges)";
    }
}
