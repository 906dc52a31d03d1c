using System.Linq;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// A component's part of the export: Run writes into Tuning (and SimDataHandler) for Compo.
    /// </summary>
    public abstract class ExportScript : IScriptParams
    {
        public Component Compo { get; set; }

        public TuningPart Tuning { get; set; }

        public SimDataHandler SimDataHandler { get; set; }

        protected abstract void Run();

        public void Invoke(Component compo, TuningPart tuning, SimDataHandler simDataHandler)
        {
            Compo = compo;
            Tuning = tuning;
            SimDataHandler = simDataHandler;
            Run();
        }

        /// <summary>
        /// True when the collection of Compo holds at least one enabled component.
        /// </summary>
        public bool CollectionHasComponents(string collectionId)
        {
            return Compo.GetCollection(collectionId).GetAllCompos().Any();
        }

        /// <summary>
        /// Exports the components of parent into tuning with this script's SimData handler.
        /// </summary>
        public void ExportComponents(IHasCompos parent, TuningPart tuning, object parameter = null)
        {
            ExportManager.ExportComponents(parent, tuning, SimDataHandler, parameter);
        }
    }
}
