/*
 * Lists the assemblies to scan: every DLL in the "Content" folder plus the running assembly. They
 * are loaded once and then cached.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Constructor.Utilities
{
    public class ReflectionHelper
    {
        private static Assembly[] assemblies;

        public static IEnumerable<Assembly> GetAssemblies()
        {
            return assemblies ?? (assemblies = GetPluginAssemblies().Union(GetCoreAssemblies()).ToArray());
        }

        private static IEnumerable<Assembly> GetCoreAssemblies()
        {
            return new[] { Assembly.GetExecutingAssembly() };
        }

        private static IEnumerable<Assembly> GetPluginAssemblies()
        {
            // The folder is relative to the current working directory and is created if absent, so
            // the file search does not fail.
            Directory.CreateDirectory("Content");
            return Directory.GetFiles("Content", "*.dll").Select(file => Assembly.LoadFrom(Path.GetFullPath(file))).ToList();
        }
    }
}
