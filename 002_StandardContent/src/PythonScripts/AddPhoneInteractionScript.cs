/*
 * Collects affordance ids and renders a Python hook on
 * InstanceManager.load_data_into_class_instances. After the original loader runs for the object
 * tuning manager, the hook appends the affordances it finds to the _phone_affordances tuple of
 * object tuning 14965. Ids must be added before GetContent, and Cleanup empties the shared list
 * between exports.
 */
using Constructor.Scripts;
using System.Collections.Generic;
using System.Text;

namespace StandardContent.PythonScripts {
    /// <summary>
    /// Singleton: every AddInteraction call adds one affordance to the phone menu of the Sim object
    /// (object tuning 14965) once the object tuning has loaded. Cleanup clears the list.
    /// </summary>
    public class AddPhoneInteractionScript : PythonScriptGenerator {

        public static AddPhoneInteractionScript I { get; } = new AddPhoneInteractionScript();

        protected List<ulong> Interactions { get; } = new List<ulong>();

        private AddPhoneInteractionScript() : base() {

        }

        public void AddInteraction(ulong affordance) {
            Interactions.Add(affordance);
        }

        public override void Cleanup() {
            Interactions.Clear();
        }

        public override string GetContent() {
            string affordanceIdsString = string.Empty;
            foreach (ulong affordanceId in Interactions) {
                // Ids 101 and 102 give "101,102,". Wrapped in parentheses below, this is a tuple
                // even for one id, and an empty list leaves "()", which adds nothing.
                affordanceIdsString += $"{affordanceId},";
            }

            StringBuilder script = new StringBuilder();
            script.AppendLine("@inject_to(InstanceManager, 'load_data_into_class_instances')");
            script.AppendLine($"def {Constructor.Projects.Project.I.Id}_AddPhoneInteractions(original, self, *args, **kwargs):");
            script.AppendLine($"    original(self, *args, **kwargs)");
            script.AppendLine($"    if self.TYPE != sims4.resources.Types.OBJECT:");
            script.AppendLine($"        return");
            // If that object tuning is not loaded, the hook returns without changing anything.
            script.AppendLine($"    sim_tuning = self.get(14965)");
            script.AppendLine($"    if sim_tuning is None:");
            script.AppendLine($"        return");
            script.AppendLine($"    affordance_manager = services.get_instance_manager(sims4.resources.Types.INTERACTION)");
            script.AppendLine($"    affordances = tuple(affordance_manager.get(affordance_id) for affordance_id in ({affordanceIdsString}))");
            // Ids that resolve to no interaction are dropped, so a missing affordance never puts
            // None into the tuple.
            script.AppendLine($"    sim_tuning._phone_affordances = sim_tuning._phone_affordances + tuple(a for a in affordances if a is not None)");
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
