using Constructor.Components;
using Constructor.NodeBases;
using Constructor.PropertyNodes;

namespace Constructor.Scripts
{
	public static class CollectionComponentBuilder
	{
		/// <summary>
		/// Every buildable component gets a build script from its plug, and that script runs at
		/// once; parameter is passed unchanged to each plug.
		/// </summary>
		public static void BuildComponents(CollectionProperty collection, object parameter = null)
		{
			var components = GeneralCompoGetter.GetBuildableComponents(collection, true);
			foreach (var component in components) 
			{
				// The cast throws unless the component's plug implements IBuildableCompo.
				var plug = (IBuildableCompo)component.Plug;
				var buildScript = plug.GetBuildScript(component, parameter);

				buildScript(component);
			}
		}
	}
}
