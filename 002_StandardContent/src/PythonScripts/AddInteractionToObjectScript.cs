/*
 * Collects pairs of an affordance and a list of object ids, and renders them as a Python hook on
 * InstanceManager.load_data_into_class_instances. The hook lets the game's loader run first and
 * then acts only for the object tuning manager. For each pair it resolves the affordance through
 * the interaction manager and appends it to the _super_affordances tuple of each listed object
 * tuning it finds. Pairs must be added before GetContent renders them. The instance is shared, so
 * Cleanup empties the list between exports, and GetHeaders supplies the imports the hook uses.
 */
using Constructor.Scripts;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace StandardContent.PythonScripts {
    /// <summary>
    /// Singleton: every AddInteraction call adds one affordance to the super affordances of the
    /// given object tuning ids once the object tuning has loaded. Cleanup clears the list.
    /// </summary>
    public class AddInteractionToObjectScript : PythonScriptGenerator {

        public static AddInteractionToObjectScript I { get; } = new AddInteractionToObjectScript();

        /// <summary>
        /// Holds the caller's object list itself, not a copy, so later changes to that list show up
        /// in the rendered script.
        /// </summary>
        protected List<(ulong Affordance, List<ulong> Objects)> Interactions { get; } = new List<(ulong Affordance, List<ulong> Objects)>();

        private AddInteractionToObjectScript() : base() {

        }

        public void AddInteraction(List<ulong> objectIds, ulong affordance) {
            Interactions.Add((affordance, objectIds));
        }

        public override void Cleanup() {
            Interactions.Clear();
        }

        public override string GetContent() {
            // Trailing commas keep every level a Python tuple, even with a single entry.
            StringBuilder entries = new StringBuilder();
            foreach (var interaction in Interactions) {
                // For affordance 500 with objects 14965 and 42 this appends "(500, (14965,42,)),
                // ". An empty object list gives "(500, ())", an empty tuple that the hook's inner
                // loop skips.
                entries.Append($"({interaction.Affordance}, ({string.Concat(interaction.Objects.Select(id => $"{id},"))})), ");
            }

            StringBuilder script = new StringBuilder();
            script.AppendLine("@inject_to(InstanceManager, 'load_data_into_class_instances')");
            script.AppendLine($"def {Constructor.Projects.Project.I.Id}_AddInteractionsToObjects(original, self, *args, **kwargs):");
            script.AppendLine($"    original(self, *args, **kwargs)");
            script.AppendLine($"    if self.TYPE != sims4.resources.Types.OBJECT:");
            script.AppendLine($"        return");
            script.AppendLine($"    affordance_manager = services.get_instance_manager(sims4.resources.Types.INTERACTION)");
            // With no pairs the loop reads over "()", so the hook runs and does nothing.
            script.AppendLine($"    for (affordance_id, object_ids) in ({entries}):");
            script.AppendLine($"        affordance = affordance_manager.get(affordance_id)");
            script.AppendLine($"        if affordance is None:");
            script.AppendLine($"            continue");
            script.AppendLine($"        for object_id in object_ids:");
            script.AppendLine($"            object_tuning = self.get(object_id)");
            script.AppendLine($"            if object_tuning is not None:");
            script.AppendLine($"                object_tuning._super_affordances = object_tuning._super_affordances + (affordance,)");
            return script.ToString();
        }

        public override HashSet<string> GetHeaders() {
            return new HashSet<string>() {
                "import services",
                "import sims4.resources",
                "from functools import wraps",
                "from sims4.tuning.instance_manager import InstanceManager"
            };
        }
    }
}
