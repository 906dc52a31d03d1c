/*
 * Defines small situation components, each writing one fixed or user-entered field into the
 * situation's tuning on export. Two of them are flags with no properties: one sets
 * "_survives_active_household_change" to True, and the other sets the "time_jump" variant to
 * "allow". Three hold a single integer "Value" that is copied to "duration", "max_participants" or
 * "_cost". Another holds a list of venue references, written as a reference list under
 * "compatible_venues". Each is accepted only on Situation elements, and its OnSetup schema defines
 * the property names that its OnExport reads back.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.Base.General {

    [AcceptedByElement(typeof(Situation))]
    public class SurviveActiveHouseholdChange : StandardCompoPlug, IExportableTuningCompo {

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "If this component is added, the situation will reload even if the active household is changed. " +
            "This is typically used for venue and career event situations.");
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Survive Active Household Change";

        /// <summary>
        /// No properties are read; having this component on the situation is what causes the field
        /// to be written.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter) {
            args.Tun.Set<TunableBasic>("_survives_active_household_change", "True");
        }
    }

    [AcceptedByElement(typeof(Situation))]
    public class AllowTimeJump : StandardCompoPlug, IExportableTuningCompo {

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "TDESC description: Time jumping is allowed for this situation. The situation will last for as" +
            "&#xA;long as it was intended to last upon load. It is completely insensitive to" +
            "&#xA;the time jump.");
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Allow Time Jump";

        /// <summary>
        /// Has no schema, so the only effect is selecting the "allow" option of the time_jump
        /// variant.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter) {
            args.Tun.Set<TunableVariant>("time_jump", "allow");
        }
    }

    [AcceptedByElement(typeof(Situation))]
    public class SituationDuration : StandardCompoPlug, IExportableTuningCompo {
        #region Component

        public override string Label { get; } = "Situation Duration";

        public void OnExport(ExportScriptParams args, object parameter) {
            // Reads the integer defined in OnSetup under the same "Value" key, so the two keys
            // must stay in sync. With no edits, the tuning gets a duration of 360.
            args.Tun.Set<TunableBasic>("duration", args.Compo.GetObject("Value", true));
        }

        protected override void OnSetup(PropSchema schema) {
            // Not negative, default 360, and the editor steps it by 60, so 360 becomes 420 or 300
            // with one step.
            schema.Add("Value", new IntegarPlug() {
                Label = "Value",
                DefaultValue = 360,
                Minimum = 0,
                Increment = 60,
            });
        }
        #endregion
    }


    [AcceptedByElement(typeof(Situation))]
    public class SituationVenues : StandardCompoPlug, IExportableTuningCompo {

        public override string Label { get; } = "Allowed Venues";

        protected override void OnSetup(PropSchema schema) {
            // Each list entry is a Value component holding one venue reference, and entries can be
            // batch-added from the "Venue" preset directory.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions() {
                BatchAddPresetDirectories = new System.Collections.Generic.List<string>() { "Venue" },
                ShouldAutoBuild = true
            }));
        }

        public void OnExport(ExportScriptParams args, object parameter) {
            // Exports the references in the "Values" list, the key registered in OnSetup, as the
            // compatible_venues list.
            args.RefListExport("compatible_venues", "Values");
        }

        /// <summary>
        /// One list row: a single reference restricted to "Venue" presets.
        /// </summary>
        public class Value : ListValueComponentPlug {
            protected override void OnSetup(PropSchema schema) {
                schema.Add(new Constructor.PropertyNodes.Plugs.References.RefSchemaItemCreator("Value") {
                    PresetDirs = { "Venue" },
                    ShouldAutoBuild = true,
                });
            }
        }
    }

    [AcceptedByElement(typeof(Situation))]
    public class SituationMaxParticipants : StandardCompoPlug, IExportableTuningCompo {
        #region Component

        public override string Label { get; } = "Situation Max Participants";

        public void OnExport(ExportScriptParams args, object parameter) {
            args.Tun.Set<TunableBasic>("max_participants", args.Compo.GetObject("Value", true));
        }

        protected override void OnSetup(PropSchema schema) {
            // Not negative, defaulting to 20 participants.
            schema.Add("Value", new IntegarPlug() {
                Label = "Value",
                DefaultValue = 20,
                Minimum = 0,
            });
        }
        #endregion
    }

    [AcceptedByElement(typeof(Situation))]
    public class SituationCost : StandardCompoPlug, IExportableTuningCompo {
        #region Component

        public override string Label { get; } = "Situation Cost";

        public void OnExport(ExportScriptParams args, object parameter) {
            args.Tun.Set<TunableBasic>("_cost", args.Compo.GetObject("Value", true));
        }

        protected override void OnSetup(PropSchema schema) {
            // Not negative, defaulting to 100, and stepped by 50 in the editor.
            schema.Add("Value", new IntegarPlug() {
                Label = "Value",
                DefaultValue = 100,
                Minimum = 0,
                Increment = 50,
            });
        }
        #endregion
    }
}
