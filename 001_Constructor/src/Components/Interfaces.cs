using Constructor.Elements;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;

namespace Constructor.Components
{
    /// <summary>
    /// Interface marking a <see cref="Component"/> as having buildable scripts.
    /// </summary>
    public interface IBuildableCompo
    {
        /// <summary>
        /// Generates the build script.
        /// </summary>
        /// <param name="component">The component to be built.</param>
        /// <param name="parameter">A parameter passed by the build process.</param>
        /// <returns></returns>
        BuildScript GetBuildScript(Component component, object parameter);
    }

    /// <summary>
    /// Interface defining inheritance from the <see cref="IProjectNode"/> interface and additionally an <see cref="IEnumerable{T}"/> of accepted <see cref="CompoPlug"/>s. (This interface is for internal usage.)
    /// </summary>
    public interface ICompoParent : IProjectNode
    {
        /// <summary>
        /// Getting the accepted <see cref="CompoPlug"/>s chosen in the project settings.
        /// </summary>
        /// <returns></returns>
        IEnumerable<CompoPlug> GetAcceptedComponentPlugs();
    }

    /// <summary>
    /// Interface defining a clone action that repaces project references dependending on the target mod project.
    /// </summary>
    public interface ICompoWithCloneAction
    {
        /// <summary>
        /// Method creating a new, unregistered clone of a <see cref="Component"/>, changing project references if necessary.
        /// </summary>
        /// <param name="sourceComponent">The <see cref="Component"/> the new instance should be cloned from.</param>
        /// <param name="targetParent">The <see cref="ICompoParent"/> the new instance should have as a hypothetical parent.</param>
        /// <returns></returns>
        Component Clone(Component sourceComponent, ICompoParent targetParent);
    }

    /// <summary>
    /// Interface marking a <see cref="Component"/> as having tunable scripts.
    /// </summary>
    public interface IExportableTuningCompo
    {
        /// <summary>
        /// Generates the tuning script.
        /// </summary>
        /// <param name="component">The component to be exported.</param>
        /// <param name="parameter">A parameter passed by the build process.</param>
        /// <returns></returns>
        ExportScript GetExportScript(Component component, object parameter);
    }
}
