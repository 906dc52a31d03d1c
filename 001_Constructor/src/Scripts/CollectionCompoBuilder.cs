/*
 * Builds each component the collection yields, one at a time and in its order: its plug's build
 * script first, then the same finishing step that RootComponentBuilder.Invoke applies to an
 * element's components.
 */
using System.Linq;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace Constructor.Scripts
{
	public static class CollectionCompoBuilder
	{
		public static void BuildComponents(CollectionProp collection, object parameter = null)
		{
			// Copied to a list before any build runs, so components that a build creates don't
			// join this pass.
			var components = collection.GetLegacyBuildableCompos(true).ToList();
			foreach (var component in components) 
			{
				// The cast throws unless the component's plug implements ILegacyBuildableCompo.
				var plug = (ILegacyBuildableCompo)component.Plug;
				var buildScript = plug.GetBuildScript(component, parameter);

				buildScript.Invoke(component);
				RootComponentBuilder.FinishBuild(component, parameter);
			}
		}
	}
}
