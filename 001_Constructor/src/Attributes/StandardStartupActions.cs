/*
 * Startup step that collects every type from the loaded assemblies once. It passes that same list,
 * in order, to binary key setup, action attributes, the component and element plug registries, and
 * the help pages.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Views;
using System.Linq;
using System.Reflection;

namespace Constructor.Attributes
{
	public static class StandardStartupActions
	{
		[RunOnStartup]
		public static void TypeActions()
		{
			var types = ReflectionHelper.GetAssemblies()
				.SelectMany(assembly => assembly.GetTypes()).ToList();
			// Keys are initialised before ExecuteAll, whose legacy attributes add to
			// BinaryHelper.LegacyKeys.
			BinaryHelper.InitializeKeys(types);
			ActionAttributeBase.ExecuteAll(types);
			CompoPlugReg.RegisterAll(types);
			ElementPlugReg.RegisterAll(types);
			HelpWindow.RegisterPages(types);
		}
	}
}
