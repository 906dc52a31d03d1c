/*
 * Renders one Python class, a PickerSuperInteraction subclass named from the project id, that
 * offers a list of traits and gives the chosen one to the acting Sim. Its traits and
 * only_one_allowed fields are instance tunables, so their values come from the tuning that names
 * the class, not from this generator. Running the interaction opens the picker on the Sim itself.
 * picker_rows_gen makes one row per trait, tagged with that trait, and on_choice_selected receives
 * the tag back. Nothing is collected, so GetContent renders the same text for every export of a
 * project.
 */
using Constructor.Scripts;
using System.Collections.Generic;
using System.Text;

namespace StandardContent.PythonScripts {
    /// <summary>
    /// Writes the picker interaction class that TraitPickerInteraction tuning names
    /// ("&lt;project id&gt;_TraitPickerSuperInteraction"); the traits and the only-one flag come
    /// from that tuning.
    /// </summary>
    public class ImportTraitPickerScript : PythonScriptGenerator {

        public static ImportTraitPickerScript I { get; } = new ImportTraitPickerScript();

        private ImportTraitPickerScript() : base() {

        }

        /// <summary>
        /// The class holds no per-export state.
        /// </summary>
        public override void Cleanup() {
        }

        public override string GetContent() {
            StringBuilder script = new StringBuilder();
            script.AppendLine($"class {Constructor.Projects.Project.I.Id}_TraitPickerSuperInteraction(PickerSuperInteraction):");
            // Doubled braces in the interpolated strings render as the literal braces of the
            // Python tunables dict.
            script.AppendLine($"    INSTANCE_TUNABLES = {{");
            script.AppendLine($"        'traits': TunableList(tunable=TunableReference(manager=services.get_instance_manager(sims4.resources.Types.TRAIT))),");
            script.AppendLine($"        'only_one_allowed': Tunable(tunable_type=bool, default=False)");
            script.AppendLine($"    }}");
            script.AppendLine();
            script.AppendLine($"    def _run_interaction_gen(self, timeline):");
            script.AppendLine($"        self._show_picker_dialog(self.sim, target_sim=self.sim)");
            script.AppendLine($"        return True");
            script.AppendLine();
            script.AppendLine($"    @flexmethod");
            script.AppendLine($"    def picker_rows_gen(cls, inst, target, context, **kwargs):");
            // As a flexmethod this runs on either the class or an instance, so the traits are read
            // from whichever one was given.
            script.AppendLine($"        inst_or_cls = inst if inst is not None else cls");
            script.AppendLine($"        for trait in inst_or_cls.traits:");
            script.AppendLine($"            yield ObjectPickerRow(name=trait.display_name(context.sim), row_description=trait.trait_description(context.sim), icon=trait.icon, tag=trait)");
            script.AppendLine();
            script.AppendLine($"    def on_choice_selected(self, choice_tag, **kwargs):");
            // A None tag, where no row was chosen, leaves the Sim's traits unchanged.
            script.AppendLine($"        if choice_tag is None:");
            script.AppendLine($"            return");
            script.AppendLine($"        sim_info = self.sim.sim_info");
            // With only_one_allowed, the other traits of the list are removed first.
            script.AppendLine($"        if self.only_one_allowed:");
            script.AppendLine($"            for trait in self.traits:");
            script.AppendLine($"                if sim_info.has_trait(trait):");
            script.AppendLine($"                    sim_info.remove_trait(trait)");
            // The chosen trait is added after any removals, so it stays even though it is also in
            // the list.
            script.AppendLine($"        sim_info.add_trait(choice_tag)");
            return script.ToString();
        }

        public override HashSet<string> GetHeaders() {
            return new HashSet<string>() {
                "import services",
                "import sims4.resources",
                "from interactions.base.picker_interaction import PickerSuperInteraction",
                "from sims4.tuning.tunable import Tunable, TunableList, TunableReference",
                "from sims4.utils import flexmethod",
                "from ui.ui_dialog_picker import ObjectPickerRow"
            };
        }
    }
}
