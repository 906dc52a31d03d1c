using Constructor.Components;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Lets a component plug produce its own copy of a component for a target parent.
	/// </summary>
	public interface ICompoWithCloneAction
	{
		Component Clone(Component sourceComponent, IHasCompos targetParent);
	}
}
