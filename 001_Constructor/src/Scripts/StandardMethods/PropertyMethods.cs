using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Scripts.StandardMethods
{
    /// <summary>
    /// Export, build and clone helpers over a node's properties, for component scripts.
    /// </summary>
    public static class PropertyMethods
    {
        /// <summary>
        /// Exports the components of the collection collectionId into tuning; parameter reaches
        /// each component unchanged.
        /// </summary>
        public static void ExportCollectionCompos(this IHasProps node, string collectionId, TuningPart tuning, SimDataHandler dataHandler = null, object parameter = null)
        {
            ExportManager.ExportComponents(node.GetCollection(collectionId), tuning, dataHandler, parameter);
        }

        /// <summary>
        /// Exports a collection of the script's component into the script's tuning and SimData.
        /// </summary>
        public static void ExportCollectionCompos(this ExportScript script, string collectionId, object parameter = null)
        {
            script.Compo.ExportCollectionCompos(collectionId, script.Tuning, script.SimDataHandler, parameter);
        }

        /// <summary>
        /// Builds the buildable components of the collection collectionId.
        /// </summary>
        public static void BuildCollectionCompos(this IHasProps node, string collectionId, object parameter = null)
        {
            CollectionCompoBuilder.BuildComponents(node.GetCollection(collectionId), parameter);
        }

        public static void BuildCollectionCompos(this BuildScript script, string collectionId, object parameter = null)
        {
            script.Compo.BuildCollectionCompos(collectionId, parameter);
        }

        /// <summary>
        /// Copies source into the property targetId of target.
        /// </summary>
        public static Property CloneProp(Property source, IHasProps target, string targetId)
        {
            return CompoCloner.CloneProp(source, target, targetId);
        }

        public static Property CloneProp(this IHasProps source, string sourceId, IHasProps target, string targetId)
        {
            return CompoCloner.CloneProp(source.GetAnyProp(sourceId), target, targetId);
        }
    }
}
