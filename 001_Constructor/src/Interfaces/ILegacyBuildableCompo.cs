using Constructor.Components;
using Constructor.Scripts;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Component plug that supplies a build script for a given component.
	/// </summary>
	public interface ILegacyBuildableCompo
	{
		BuildScript GetBuildScript(Component compo, object parameter);
	}
}
