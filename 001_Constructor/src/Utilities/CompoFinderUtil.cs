/*
 * Query helpers over a parent's child components, all built on GetAllCompos. That method keeps
 * Component children and can drop disabled ones or those whose Plug is not the given plug. The
 * results are lazy LINQ sequences, evaluated each time they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Components;

namespace Constructor.Utilities {
    public static class CompoFinderUtil {
        public static IEnumerable<Component> GetAllCompos(this IHasCompos parent, bool enabledOnly = true, CompoPlugBase plug = null) {
            var result = parent.ChildNodes
                .OfType<Component>();
            if (enabledOnly)
                result = result.Where(x => x.IsEnabled);
            // Plug is compared with ==, not by type; GetComposThatImplement filters by plug type
            // instead.
            if (plug != null)
                result = result.Where(x => x.Plug == plug);
            return result;
        }

        /// <summary>
        /// Marked obsolete so callers get a compiler warning; it keeps components whose plug is a
        /// CompoPlugBase.
        /// </summary>
        [System.Obsolete()]
        public static IEnumerable<Component> GetBuildableCompos(this IHasCompos parent, bool enabledOnly = true) {
            return parent.GetComposThatImplement<CompoPlugBase>(enabledOnly);
        }
        
        /// <summary>
        /// This will probably never be used because old elements will be a mess
        /// and most elements using the collection are transclusive
        /// </summary>
        public static IEnumerable<Component> GetLegacyBuildableCompos(this IHasCompos parent, bool enabledOnly) {
            return parent.GetComposThatImplement<ILegacyBuildableCompo>(enabledOnly);
        }

        public static IEnumerable<Component> GetComposThatImplement<T>(this IHasCompos parent, bool enabledOnly = true) {
            return parent.GetAllCompos(enabledOnly)
                .Where(x => x.Plug is T);
        } 

        /// <summary>
        /// Returns null when no component passes the filters.
        /// </summary>
        public static Component GetFirstCompo(this IHasCompos parent, CompoPlugBase plug = null, bool enabledOnly = true)
            => parent.GetAllCompos(enabledOnly, plug).FirstOrDefault();

        /// <summary>
        /// Defaults to the "Values" collection.
        /// </summary>
        public static IEnumerable<Component> GetComposInCollection(this IHasProps parent, 
            string collectionPropId = "Values", bool enabledOnly = true) =>
            parent.GetCollection(collectionPropId, true).GetAllCompos(enabledOnly);
    }
}
