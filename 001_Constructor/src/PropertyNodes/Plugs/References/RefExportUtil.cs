/*
 * Turns a reference property into the strings written on export.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Elements;

namespace Constructor.PropertyNodes.Plugs.References
{
    public static class RefExportUtil
    {
        public static IEnumerable<string> GetExportStrings(ObjectProperty property)
        {
            // A reference that is not New exports one string from its RefPlug. A New reference
            // exports one instance key for each element that SnippetSupportedElementGetter
            // returns, casting each element's plug to TuningPlug.
            if (!GeneralRefUtil.IsRefType(property, RefTypes.New))
                return new[] {GetSingleExportString(property)};

            return SnippetSupportedElementGetter.Get(property)
                .Select(x => ((TuningPlug)x.Plug).GetTuningInstanceKey(x))
                .Select(x => x.ToString()).ToList();
        }

        public static string GetSingleExportString(ObjectProperty property)
        {
            return property.GetPlug<RefPlug>().GetExportString(property);
        }

        public static bool HasAtLeastOneNonEmptyValue(ObjectProperty property)
        {
            // True when any export string is neither null nor empty.
            return GetExportStrings(property).FirstOrDefault(x => !string.IsNullOrEmpty(x)) != null;
        }
    }
}
