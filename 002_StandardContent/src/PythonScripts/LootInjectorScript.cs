using Constructor.Scripts;
using System.Collections.Generic;
using System.Text;

namespace StandardContent.PythonScripts {
    /// <summary>
    /// Singleton: every AddMerger call appends the actions of an owner loot to a loot already in
    /// the game once the loot tuning has loaded. Cleanup clears the list.
    /// </summary>
    public class LootInjectorScript : PythonScriptGenerator {

        public static LootInjectorScript I { get; } = new LootInjectorScript();

        protected List<(ulong Owner, ulong Target)> Mergers { get; } = new List<(ulong Owner, ulong Target)>();

        private LootInjectorScript() : base() {

        }

        public void AddMerger(ulong owner, ulong lootRef) {
            Mergers.Add((owner, lootRef));
        }

        public override void Cleanup() {
            Mergers.Clear();
        }

        public override string GetContent() {
            // Each pair gets a trailing comma, so the Python literal is always a tuple of pairs.
            StringBuilder pairs = new StringBuilder();
            foreach (var merger in Mergers) {
                pairs.Append($"({merger.Owner}, {merger.Target}), ");
            }

            StringBuilder script = new StringBuilder();
            script.AppendLine("@inject_to(InstanceManager, 'load_data_into_class_instances')");
            script.AppendLine($"def {Constructor.Projects.Project.I.Id}_InjectLoot(original, self, *args, **kwargs):");
            script.AppendLine($"    original(self, *args, **kwargs)");
            script.AppendLine($"    if self.TYPE != sims4.resources.Types.ACTION:");
            script.AppendLine($"        return");
            script.AppendLine($"    for (owner_id, target_id) in ({pairs}):");
            script.AppendLine($"        owner = self.get(owner_id)");
            script.AppendLine($"        target = self.get(target_id)");
            script.AppendLine($"        if owner is not None and target is not None:");
            script.AppendLine($"            target.loot_actions = target.loot_actions + owner.loot_actions");
            return script.ToString();
        }

        public override HashSet<string> GetHeaders() {
            return new HashSet<string>() {
                "import sims4.resources",
                "from functools import wraps",
                "from sims4.tuning.instance_manager import InstanceManager"
            };
        }
    }
}
