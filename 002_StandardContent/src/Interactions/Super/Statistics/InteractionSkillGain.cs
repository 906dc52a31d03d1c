/*
 * Adds a component to super interactions that makes the Sim gain a chosen skill periodically
 * during the interaction. At export it switches the interaction tuning to flexible length with
 * periodic stat changes enabled, and appends one dynamic skill operation. It sets that operation's
 * skill and its effectiveness, which is mapped from the Speed option. Because AllowMultiple is
 * true, each instance adds its own operation entry.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Linq;

namespace StandardContent.Interactions.Super.Statistics {
    /// <summary>
    /// Defines skills that could be built up from a Super Interaction.
    /// </summary>
    [AcceptedByElement(typeof(SuperInteraction))]
    public class InteractionSkillGain : StandardCompoPlug, IExportableTuningCompo {
        /// <summary>
        /// Speed options are built from this enum, and GetEffectiveness switches on these numeric
        /// values, so renumbering a member changes which periodic name is exported.
        /// </summary>
        public enum SkillEffectiveness : uint {
            Standard = 0,
            Small = 1,
            Large = 2,
            VerySmall = 3,
            Tone = 4,
            ToddlerStandard = 5
        }
        public void OnExport(ExportScriptParams args, object parameter) {
            // Maps the stored Speed value to its periodic name, for example 2 (Large) to
            // "LargePeriodic". It returns null when the value is not a uint or falls outside 0 to
            // 5.
            string GetEffectiveness() {
                var speed = PropGetter.GetValueAsObject(args.Compo, "Speed");

                if (speed is uint) {
                    switch (((uint)speed)) {
                        case 0:
                            return "StandardPeriodic";
                        case 1:
                            return "SmallPeriodic";
                        case 2:
                            return "LargePeriodic";
                        case 3:
                            return "VerySmallPeriodic";
                        case 4:
                            return "TonePeriodic";
                        case 5:
                            return "ToddlerStandardPeriodic";
                    }
                }

                return null;
            }

            // Set selects each variant and Get descends into it, while Add appends a new entry to
            // "operations" on every export, so several components each contribute a separate skill
            // operation.
            var tun = args.Tun.Set<TunableVariant>("basic_content", "flexible_length").Get<TunableTuple>("flexible_length")
                .Set<TunableVariant>("periodic_stat_change", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("operations")
                .Add<TunableVariant>("dynamic_skill").Get<TunableTuple>("dynamic_skill").Get<TunableTuple>("skill_loot_data_override");

            tun.Set<TunableEnum>("effectiveness", GetEffectiveness());
            // The Skill reference is written as the operation's stat.
            tun.Set<TunableBasic>("stat", PropGetter.GetObject(args.Compo, "Skill"));
        }

        /// <summary>
        /// Set up the skill gain.
        /// </summary>
        /// <param name="schema"></param>
        protected override void OnSetup(PropSchema schema) {
            // The Skill property is a reference that defaults to Input and offers presets from the
            // "Skill" directory.
            schema.Add(new RefSchemaItemCreator("Skill") {
                DefaultType = RefTypes.Input,
                PresetDir = "Skill"
            });
            schema.Add("Speed", OptionPlug.CreateFromEnum("Speed", typeof(SkillEffectiveness)));
        }

        #region Component Info

        /// <summary>
        /// Help info about the skill gain.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will build the specified skill over time while performing the interaction.");
        /// <summary>
        /// Group label.
        /// </summary>
        public override string GroupLabel { get; } = "Actions";
        /// <summary>
        /// Display label.
        /// </summary>
        public override string Label { get; } = "Skill Gain During Interaction";

        /// <summary>
        /// Lets one interaction hold several skill gain components, one per skill.
        /// </summary>
        public override bool AllowMultiple => true;

        #endregion
    }
}
