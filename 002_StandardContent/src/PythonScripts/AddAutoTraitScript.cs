/*
 * Generates a Python script that hooks the trait tracker's automatic-trait step so that, after the
 * original step runs, every trait ID collected here is looked up and added to the Sim. The single
 * shared instance gathers 64-bit trait IDs through AddTrait. GetContent renders them into the
 * function body, GetHeaders supplies the imports it needs, and Cleanup empties the list. The
 * generated script therefore reflects whatever was added since the last Cleanup.
 */
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Text;
using System.Linq;
using Constructor.Registry;
using System.Collections.Generic;

namespace StandardContent.PythonScripts {
    public class AddAutoTraitScript : PythonScriptGenerator {

        /// <summary>
        /// Single shared instance; the private constructor prevents any other instance, so every
        /// caller adds to the same trait list.
        /// </summary>
        public static AddAutoTraitScript I { get; } = new AddAutoTraitScript();

        /// <summary>
        /// Insertion order is kept and duplicates are not filtered on the C# side.
        /// </summary>
        protected List<ulong> Traits { get; } = new List<ulong>();

        private AddAutoTraitScript() : base() {

        }

        public void AddTrait(ulong trait) {
            Traits.Add(trait);
        }

        public override void Cleanup() {
            Traits.Clear();
        }

        public override string GetContent() {
            StringBuilder traitList = new StringBuilder();
            string traitIdsString = string.Empty;
            // Each ID gets a trailing comma, which keeps the Python literal a tuple in every case:
            // IDs 10 and 20 give "(10,20,)", one ID gives "(10,)", and no IDs give "()", an empty
            // tuple, so the loop adds nothing.
            foreach (ulong traitId in Traits) {
                traitIdsString += $"{traitId},";
            }

            traitList.AppendLine("@inject_to(TraitTracker, 'add_auto_traits')");
            // The project Id is prefixed to the generated function name.
            traitList.AppendLine($"def {Constructor.Projects.Project.I.Id}_AddAutoTraits(original, self):");
            // The original method is called first, and the extra traits are added after it
            // returns.
            traitList.AppendLine($"    original(self)");
            traitList.AppendLine($"    trait_manager = services.get_instance_manager(sims4.resources.Types.TRAIT)");
            traitList.AppendLine($"    trait_ids = ({traitIdsString})");
            traitList.AppendLine($"    traits = {{trait_manager.get(trait_id) for trait_id in trait_ids}}");
            traitList.AppendLine($"    for trait in traits:");
            traitList.AppendLine($"        self._add_trait(trait)");
            return traitList.ToString();
        }

        public override HashSet<string> GetHeaders() {
            return new HashSet<string>() {
                "import services",
                "import sims4.resources",
                "from functools import wraps",
                "from traits.trait_tracker import TraitTracker"
            };
        }
    }
}
