using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Constructor.Attributes;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Utilities;
using Xunit;

// Tests that share the program's static state (registries, Project.I, working directory) must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Constructor.Tests
{
    /// <summary>
    /// Runs the start-up registration (StandardStartupActions.TypeActions, then LegacyActions) on the
    /// loadable types of both assemblies, once per run. On Linux the views' types cannot load, so
    /// GetTypes is replaced by the types that did.
    /// </summary>
    public sealed class ProgramFixture
    {
        public ProgramFixture()
        {
            var types = new[] { typeof(Project).Assembly, Assembly.Load("StandardContent") }
                .SelectMany(LoadableTypes).ToList();
            BinaryHelper.InitializeKeys(types);
            ActionAttributeBase.ExecuteAll(types);
            CompoPlugReg.RegisterAll(types);
            ElementPlugReg.RegisterAll(types);
            StandardContent.LegacyActions.RegisterLegacyNamespaces();
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }

    [CollectionDefinition("Program state")]
    public class ProgramStateCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>
    /// Gives each test an empty working directory, as the program's folder would be.
    /// </summary>
    [Collection("Program state")]
    public abstract class WorkingDirectoryTest : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();
        private readonly string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected WorkingDirectoryTest()
        {
            Directory.CreateDirectory(directory);
            Directory.SetCurrentDirectory(directory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(directory, true);
        }
    }
}
