/*
 * Collects pairs of snippet and mixer ids and renders a Python hook on
 * InstanceManager.load_data_into_class_instances. After the original loader runs, the hook acts
 * only for the snippet manager. It looks each snippet up there and each mixer up in the
 * interaction manager, then appends the mixer to the snippet's value tuple. Pairs must be added
 * before GetContent, and Cleanup empties the shared list between exports.
 */
using Constructor.Scripts;
using System.Collections.Generic;
using System.Text;

namespace StandardContent.PythonScripts {
    /// <summary>
    /// Singleton: every AddMixer call appends one mixer interaction to the value list of an
    /// affordance-list snippet once the snippet tuning has loaded. Cleanup clears the list.
    /// </summary>
    public class AddToSnippetScript : PythonScriptGenerator {

        public static AddToSnippetScript I { get; } = new AddToSnippetScript();

        protected List<(ulong Snippet, ulong Mixer)> Mixers { get; } = new List<(ulong Snippet, ulong Mixer)>();

        private AddToSnippetScript() : base() {

        }

        public void AddMixer(ulong snippet, ulong mixer) {
            Mixers.Add((snippet, mixer));
        }

        public override void Cleanup() {
            Mixers.Clear();
        }

        public override string GetContent() {
            StringBuilder pairs = new StringBuilder();
            foreach (var mixer in Mixers) {
                // Snippet 163702 with mixer 900 gives "(163702, 900), ". The trailing comma makes
                // even one pair a tuple of pairs, and no pairs leave "()".
                pairs.Append($"({mixer.Snippet}, {mixer.Mixer}), ");
            }

            StringBuilder script = new StringBuilder();
            script.AppendLine("@inject_to(InstanceManager, 'load_data_into_class_instances')");
            script.AppendLine($"def {Constructor.Projects.Project.I.Id}_AddToSnippets(original, self, *args, **kwargs):");
            script.AppendLine($"    original(self, *args, **kwargs)");
            script.AppendLine($"    if self.TYPE != sims4.resources.Types.SNIPPET:");
            script.AppendLine($"        return");
            script.AppendLine($"    affordance_manager = services.get_instance_manager(sims4.resources.Types.INTERACTION)");
            script.AppendLine($"    for (snippet_id, mixer_id) in ({pairs}):");
            script.AppendLine($"        snippet = self.get(snippet_id)");
            script.AppendLine($"        mixer = affordance_manager.get(mixer_id)");
            // A pair is skipped unless both ids resolve, so nothing is appended for an unknown
            // snippet or mixer.
            script.AppendLine($"        if snippet is not None and mixer is not None:");
            script.AppendLine($"            snippet.value = snippet.value + (mixer,)");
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
