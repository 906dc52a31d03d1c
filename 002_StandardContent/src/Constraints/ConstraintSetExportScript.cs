using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Interfaces;

namespace StandardContent.Constraints
{
    /// <summary>
    /// Parameters for exporting a constraint set.
    /// </summary>
    public class ConstraintSetExportParams
    {
        /// <summary>
        /// The list tunable of the constraint tunable.
        /// </summary>
        public TunableList ListTunable { get; set; }
    }

    /// <summary>
    /// This serves as the base for scripts that export objects that are based on the constraint class.
    /// </summary>
    public abstract class ConstraintSetExportScript : ExportScript
    {
        /// <summary>
        /// Gets the constraint tunable that <see cref="Run(TunableTuple)"/> gets called with.
        /// </summary>
        /// <returns></returns>
        protected abstract TunableTuple GetConstraintTunable();

        /// <summary>
        /// Gets called when when the script run method is called with a constraint tunable.
        /// Unlike the base script run method, this one will have access to the CT.
        /// </summary>
        /// <param name="constraintTunable">The constraint tunable.</param>
        protected abstract void Run(TunableTuple constraintTunable);

        /// <summary>
        /// <para>Called when the script is run.</para>
        /// <para>The sim data and tuning will already be set when this is called.</para>
        /// </summary>
        protected override void Run()
        {
            // The constraint tunable is fetched on every run and handed on, so subclasses never
            // look it up themselves.
            Run(GetConstraintTunable());
        }
    }
}
