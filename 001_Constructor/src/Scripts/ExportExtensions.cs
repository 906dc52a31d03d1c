/*
 * Lets any holder of components, such as an element or a list, export them as
 * parent.ExportComponents(...); each argument goes unchanged to the static ExportManager method.
 */
using Constructor.Interfaces;
using Constructor.Tuning;

namespace Constructor.Scripts
{
    public static class ExportExtensions
    {
        /// <summary>
        /// The extension form of ExportManager.ExportComponents.
        /// </summary>
        public static void ExportComponents(this IHasCompos parent, TuningPart tuning, SimDataHandler simDataHandler = null, object parameters = null)
        {
            ExportManager.ExportComponents(parent, tuning, simDataHandler, parameters);
        }
    }
}
