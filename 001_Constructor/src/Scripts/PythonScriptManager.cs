using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Constructor.Projects;

namespace Constructor.Scripts
{
    /// <summary>
    /// Collects the Python generators that the components of one export use, and writes them as
    /// one module named after the project id.
    /// </summary>
    public class PythonScriptManager
    {
        /// <summary>
        /// Replaces a function of a game class by one that receives the original first.
        /// </summary>
        private const string InjectTo =
@"def inject_to(target_object, target_function_name):
    def _inject(new_function):
        target_function = getattr(target_object, target_function_name)

        @wraps(target_function)
        def _wrapped(*args, **kwargs):
            return new_function(target_function, *args, **kwargs)

        setattr(target_object, target_function_name, _wrapped)
        return new_function
    return _inject
";

        private readonly List<PythonScriptGenerator> generators = new List<PythonScriptGenerator>();

        public static PythonScriptManager Current { get; private set; } = new PythonScriptManager();

        /// <summary>
        /// A generator added again is kept once.
        /// </summary>
        public void AddGenerator(PythonScriptGenerator generator)
        {
            if (!generators.Contains(generator))
            {
                generators.Add(generator);
            }
        }

        /// <summary>
        /// Starts the module of a new export. The generators of the last export are cleared only
        /// now, so that until then the Python window shows the module that export wrote.
        /// </summary>
        internal static void Reset()
        {
            Current.Cleanup();
            Current = new PythonScriptManager();
        }

        /// <summary>
        /// The import lines of all generators, the inject_to decorator, then each generator's code.
        /// </summary>
        internal string GetScript()
        {
            var script = new StringBuilder();
            var headers = generators.SelectMany(x => x.GetHeaders()).Prepend("from functools import wraps").Distinct();

            foreach (var header in headers)
            {
                script.AppendLine(header);
            }

            script.AppendLine().AppendLine().Append(InjectTo);

            foreach (var generator in generators)
            {
                script.AppendLine().AppendLine().Append(generator.GetContent());
            }

            return script.ToString();
        }

        /// <summary>
        /// Writes "&lt;project id&gt;.py" into the directory when any generator was added.
        /// </summary>
        internal void Save(string directory)
        {
            if (generators.Count > 0)
            {
                File.WriteAllText(Path.Combine(directory, Project.I.Id + ".py"), GetScript());
            }
        }

        internal void Cleanup()
        {
            generators.ForEach(x => x.Cleanup());
        }
    }
}
