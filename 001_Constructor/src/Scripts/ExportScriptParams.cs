using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// The arguments of IExportableTuningCompo.OnExport: the component and where it writes.
    /// </summary>
    public class ExportScriptParams : ScriptParams
    {
        public TuningPart Tun { get; set; }

        public SimDataHandler SimDataHandler { get; set; }

        /// <summary>
        /// Fills the named list with the references held by Compo's collection collectionId.
        /// </summary>
        public TunableList RefListExport(string listName, string collectionId)
        {
            return Tun.ListReferenceExportStrings(listName, Compo.GetCollection(collectionId));
        }
    }
}
