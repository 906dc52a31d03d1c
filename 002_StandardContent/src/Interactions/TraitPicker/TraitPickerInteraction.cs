/*
 * Defines an interaction element whose tuning class is project-specific, along with the component
 * that lists the traits a picker offers. At export the element registers a Python script
 * generator, writes fixed picker and test tuning, and then exports its components.
 * TraitPickerTraits then writes the trait list from its Values entries and, if checked, the
 * only_one_allowed flag. Each Value entry holds one reference to a Trait.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.TraitPicker;
using StandardContent.Traits;
using System.Collections.Generic;

namespace StandardContent.Interactions.TraitPicker {
    public class TraitPickerInteraction : TuningPlug {
        public override string GroupLabel { get; } = "3: Advanced";
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple("Defines an interaction that shows a picker for selecting a trait to add to a Sim.");
        public override string Label { get; } = "Trait Picker Interaction (Custom Script)";
        /// <summary>
        /// Get the tuning types info for the element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element) {
            // The class name is prefixed with the project id, for example "mymod" gives
            // "mymod_TraitPickerSuperInteraction". A null id yields "_TraitPickerSuperInteraction"
            // and an empty module name.
            return new TuningTypeInfo {
                Class = $"{Constructor.Projects.Project.I.Id}_TraitPickerSuperInteraction",
                InstanceType = "interaction",
                Module = Constructor.Projects.Project.I.Id ?? ""
            };
        }

        /// <summary>
        /// Build the element's root components.
        /// </summary>
        /// <param name="element"></param>
        protected override void OnBuild(Element element) {
            RootComponentBuilder.Invoke(element, null);
        }

        /// <summary>
        /// Called when adding the interaction to a project.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="isGenerated"></param>
        public override void OnCreate(Element element, bool isGenerated) {
        }
        public override List<string> PresetDirs { get; }
        /// <summary>
        /// Export the interaction.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="tuning"></param>
        protected override void Export(Element element, TuningHeader tuning) {
            // Registers the trait picker script generator each time an element of this type is
            // exported.
            PythonScriptManager.Current.AddGenerator(PythonScripts.ImportTraitPickerScript.I);

            tuning.Set<TunableVariant>("_saveable", "disabled");
            tuning.Set<TunableVariant>("content_score", "disabled");
            
            // The only category tag added here is "INVALID".
            tuning.Get<TunableList>("interaction_category_tags").Add<TunableEnum>("INVALID");
            tuning.Set<TunableVariant>("picker_dialog", "object_picker").Get<TunableTuple>("object_picker").Set<TunableBasic>("is_sortable", "True");
            tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
            tuning.Set<TunableEnum>("target_type", "OBJECT");

            // The actor must pass a sim_info test for any of the seven listed ages, with species
            // left unspecified.
            var simInfo = tuning.Get<TunableList>("test_globals").Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
            var specifiedAges = simInfo.Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
            specifiedAges.Add<TunableEnum>("TEEN");
            specifiedAges.Add<TunableEnum>("YOUNGADULT");
            specifiedAges.Add<TunableEnum>("ADULT");
            specifiedAges.Add<TunableEnum>("ELDER");
            specifiedAges.Add<TunableEnum>("CHILD");
            specifiedAges.Add<TunableEnum>("TODDLER");
            specifiedAges.Add<TunableEnum>("BABY");
            simInfo.Set<TunableVariant>("species", "unspecified");
            simInfo.Set<TunableEnum>("who", "Actor");

            // Components run after the fixed tuning, so they can add to or overwrite the values
            // set above.
            ExportManager.ExportComponents(element, tuning);
        }
    }

    /// <summary>
    /// Accepted only on TraitPickerInteraction elements.
    /// </summary>
    [AcceptedByElement(typeof(TraitPickerInteraction))]
    public class TraitPickerTraits : Constructor.Components.StandardCompoPlug, Constructor.Interfaces.IExportableTuningCompo {
        /// <summary>
        /// Writes the Values references into the "traits" tuning list.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter) {
            // Get the element's trait collections
            args.RefListExport("traits", "Values");

            // Only one trait allowed
            
            if (PropGetter.GetValueAsBool(args.Compo, "OnlyOneAllowed")) {
                // When unchecked, only_one_allowed is not written at all.
                args.Tun.Set<TunableBasic>("only_one_allowed", "True");
            }
        }
        #region Setup
        /// <summary>
        /// Setup the trait list.
        /// </summary>
        /// <param name="schema"></param>
        protected override void OnSetup(PropSchema schema) {
            // An auto-built list of Value entries typed to Trait, which RefListExport reads by the
            // "Values" key.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Trait), ListPlugBuildOptions.AutoBuild));
            schema.Add("OnlyOneAllowed", new Constructor.PropertyNodes.Plugs.BooleanPlug("Only One Allowed", false) { HelpInfo = HelpInfo.CreateSimple("If checked, any existing traits the Sim has from the list will be removed after selecting a new one.") });
        }
        #endregion

        #region Component Info
        /// <summary>
        /// Help info about the trait list.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Specify the traits that can be chosen from.");

        /// <summary>
        /// Display label.
        /// </summary>
        public override string Label { get; } = "Traits";
        #endregion
        /// <summary>
        /// A value entry.
        /// </summary>
        public class Value : Constructor.Components.Templates.ListValueComponentPlug {
            /// <summary>
            /// Setup the value.
            /// </summary>
            /// <param name="schema"></param>
            protected override void OnSetup(PropSchema schema) {
                // Each entry is a single reference restricted to Trait.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait)));
            }
        }
    }
}
