using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.HelpPages;

namespace Constructor.Elements
{
    public abstract class ElementPlug
    {
        protected ElementPlug()
        {
        }

        public IEnumerable<CompoPlugBase> GetAcceptedComponentPlugs()
        {
            foreach (var accepted in AcceptedComponentPlugs)
            {
                yield return accepted.Plug;
            }
        }

        /// <summary>
        /// Returns the default of AcceptedCompoPlug when the plug is not in the list, so an
        /// unaccepted plug yields priority 0 if the type is a struct and throws if it is a class.
        /// </summary>
        public int GetAcceptedPlugPriority(CompoPlugBase plug)
        {
            return AcceptedComponentPlugs.FirstOrDefault(x => ReferenceEquals(x.Plug, plug)).Priority;
        }

        /// <summary>
        /// Gets a value indicating how the element type should be sorted within other element types.
        /// The lower this value is, the higher it will appear within the list.    
        /// </summary>
        public virtual int DisplayPriority => 0;

        /// <summary>
        /// True when either help text or a help page id is set.
        /// </summary>
        public bool HasInfo => HelpInfo.HelpText != null || HelpInfo.HelpPageId != null;

        public abstract string GroupLabel { get; }

        public abstract HelpInfo HelpInfo { get; }

        public abstract string Label { get; }

        /// <summary>
        /// Gets a list of list of all accepted component plugs that can be used with this element type, along with their priority values.
        /// The higher the priority is, the higher upwards in the tree the component will be auto-built.
        /// </summary>
        public List<AcceptedCompoPlug> AcceptedComponentPlugs { get; } = new List<AcceptedCompoPlug>();

        public abstract List<string> PresetDirs { get; }

        /// <summary>
        /// Gets the build priority of this element type. Lower numbers build higher in the tree.
        /// At higher numbers, all other build tasks are finished, so this will allow you to add to an existing build (such as setting the zone instance of an already generated batch).
        /// Default is 0.
        /// </summary>
        public virtual int Priority => 0;

        /// <summary>
        /// isGenerated is false for user-created root elements and true for elements made by
        /// GeneratedElement.Create.
        /// </summary>
        public abstract void OnCreate(Element element, bool isGenerated);

        /// <summary>
        /// Called when the element is being built.
        /// </summary>
        protected internal virtual void OnBuild(Element element)
        {
        }
    }
}
