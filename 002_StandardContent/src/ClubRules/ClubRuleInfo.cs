/*
 * Supplies the main data of a club rule: name, tooltips, icon, category, social flag, points and a
 * list of interactions. On export the same props are written twice, once as named tuning fields
 * and once as SimData values at fixed offsets. In SimData, text is stored by its string table key
 * and the icon as a TGI. The category is a single numeric option value: GetCategoryText turns it
 * into the tuning name, while SimData receives the number itself. The nested InteractionValue type
 * defines each interaction entry as a single reference.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using System;
using System.Collections.Generic;
using Constructor.PropertyNodes;
using Constructor.Tuning;
using Constructor.Interfaces;

namespace StandardContent.ClubRules
{
    [AcceptedByElement(typeof(ClubRule))]
    public class ClubRuleInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            //Tunable Properties
            args.Tun.Set("name", args.Compo.GetObject("Name"));
            args.Tun.Set("tooltip_template", args.Compo.GetObject("Tooltip"));
            args.Tun.Set("tooltip_template_negative", args.Compo.GetObject("NegativeTooltip"));
            args.Tun.Set("icon", args.Compo.GetObject("Icon"));
            args.Tun.Set("category", GetCategoryText(args.Compo.GetObject("Category")));
            args.Tun.Set("club_bucks_reward", args.Compo.GetObject("Points"));
            // Each Interactions entry adds its reference export string to the affordances list.
            // The string is read from the entry's Value prop, which InteractionValue defines.
            args.Tun.Get<TunableList>("affordances").AddReferenceExportStrings(args.Compo.GetCollection("Interactions"),"Value");

            //SimData
            args.SimDataHandler.Write(92, STBLManager.I.GetKey(args.Compo.GetObject("Name")).GetValueOrDefault());
            args.SimDataHandler.Write(100, STBLManager.I.GetKey(args.Compo.GetObject("Tooltip")).GetValueOrDefault());
            args.SimDataHandler.Write(104, STBLManager.I.GetKey(args.Compo.GetObject("NegativeTooltip")).GetValueOrDefault());

            var Icon = args.Compo.GetObject("Icon");
            // The image plug turns the Icon prop into its tunable TGI value, which is written at
            // offset 72.
            args.SimDataHandler.WriteTGI(72, Icon.GetPlug<ImagePlug>().GetTunableValue(Icon));

            args.SimDataHandler.Write(89, args.Compo.GetValueAsBool("IsSocial"));
            // The raw option value is written unchanged, so the SimData value and the tuning name
            // from GetCategoryText come from the same number. For example, 6 writes 6 here and
            // FUN_AND_GAMES to the category field.
            args.SimDataHandler.Write(64, (uint)args.Compo.GetValueAsObject("Category"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Tooltip", new TextPlug("Tooltip"));
            schema.Add("NegativeTooltip", new TextPlug("Negative Tooltip"));
            schema.Add("Icon", new ImagePlug()
            {
                Label = "Icon"
            });

            // Option values come from the ClubRuleCategories enum. Any value outside 0 to 11 makes
            // GetCategoryText throw during export.
            schema.Add("Category", OptionPlug.CreateFromEnum("Category", typeof(ClubRuleCategories)));
            schema.Add("IsSocial", new BooleanPlug()
            {
                Label = "Is Social"
            });

            // Points is exported unchanged as club_bucks_reward. The minimum of 0 keeps rewards
            // non-negative.
            schema.Add("Points", new IntegarPlug()
            {
                Label = "Points",
                DefaultValue = 2, //all EA club rules have points seemingly set to 2
                Minimum = 0,
                Notice = "Note: All EA rules, without exception, have a value of 2"
            });

            // Entries are InteractionValue components that are built automatically. Batch adding
            // offers the Interaction preset directory.
            schema.Add("Interactions", ListPlug.Create(typeof(InteractionValue), new ListPlugBuildOptions() { ShouldAutoBuild = true, BatchAddPresetDirectories = new List<string>() { "Interaction" }, Label = "Interactions" }));
        }

        /// <summary>
        /// Maps the stored category number to its tuning name through a fixed table whose cases run
        /// alphabetically by name, not by number. An unknown number throws
        /// InvalidOperationException, which stops the rule's export.
        /// </summary>
        private string GetCategoryText(ObjectProp prop)
        {
            switch ((uint)prop.Value)
            {
                case 4:
                    return "ART_AND_MUSIC";
                case 5:
                    return "FOOD_AND_DRINK";
                case 6:
                    return "FUN_AND_GAMES";
                case 7:
                    return "HOBBIES";
                case 8:
                    return "HOME_ACTIVITIES";
                case 9:
                    return "KID_ACTIVITIES";
                case 10:
                    return "MISCHIEF_AND_MAYHEM";
                case 3:
                    return "OBJECT";
                case 0:
                    return "OTHER";
                case 11:
                    return "OUTDOOR";
                case 2:
                    return "SKILL";
                case 1:
                    return "SOCIAL";
                default:
                    throw new InvalidOperationException();
            }
        }
        public override string Label { get; } = "Club Rule Info";

        /// <summary>
        /// Each list entry holds one reference prop named Value, which defaults to an existing
        /// element from the Interaction presets. OnExport reads the prop by that name.
        /// </summary>
        public class InteractionValue : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value")
                {
                    DefaultType = RefTypes.Existing,
                    PresetDirs = { "Interaction" },
                    ShouldAutoBuild = true
                });
            }
        }
    }
}
