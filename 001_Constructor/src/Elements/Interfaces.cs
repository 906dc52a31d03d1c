namespace Constructor.Elements
{
    /// <summary>
    /// Interface marking an <see cref="Element"/> as buildable.
    /// </summary>
    public interface IBuildableElement
    {
        /// <summary>
        /// Builds an <see cref="Element"/>.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>to be built.</param>
        void Build(Element element);
    }

    /// <summary>
    /// Interface marking an <see cref="Element"/> as exportable.
    /// </summary>
    public interface IExportableElement
    {
        /// <summary>
        /// Prepares an <see cref="Element"/> for export.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>to be prepared.</param>
        void PrepareForExport(Element element);
    }
}
