using System.Collections.Generic;

namespace Constructor.Scripts
{
    /// <summary>
    /// Writes a part of the project's Python module: import lines, which the module holds once
    /// each, and code.
    /// </summary>
    public abstract class PythonScriptGenerator
    {
        protected PythonScriptGenerator()
        {
        }

        /// <summary>
        /// Forgets what the last export collected.
        /// </summary>
        public abstract void Cleanup();

        public abstract string GetContent();

        public abstract HashSet<string> GetHeaders();
    }
}
