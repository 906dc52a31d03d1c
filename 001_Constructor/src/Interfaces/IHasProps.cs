using Constructor.NodeBases;
using System.Collections.ObjectModel;

namespace Constructor.Interfaces
{
    /// <summary>
    /// A node whose child nodes include properties.
    /// </summary>
    public interface IHasProps
    {
        ReadOnlyObservableCollection<ProjectNode> ChildNodes { get; }
    }
}
