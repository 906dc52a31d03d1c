using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Attributes
{
    /// <summary>
    /// Attribute base for actions that should be run after specific events. (This class is for internal usage.)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class ActionAttribute : Attribute
    {
        /// <summary>
        /// Priority property (may be overridden by inheriting classes).
        /// </summary>
        public virtual int ActionPriority { get; } = 0;

        /// <summary>
        /// Executes all actions of a passed <see cref="IEnumerable{T}"/> of <see cref="Type"/>s.
        /// </summary>
        /// <param name="types">An <see cref="IEnumerable{T}"/> of <see cref="Type"/>s.</param>
        public static void ExecuteAll(IEnumerable<Type> types)
        {
            // Types are ordered by the priority of their first ActionAttribute only, highest
            // first. A type with several attributes runs all of them at that one position,
            // whatever their own priorities. Types without any ActionAttribute are dropped.
            foreach (var type in types.Select(type => new { type, attributes = type.GetCustomAttributes(typeof(ActionAttribute), true) }).Where(b => b.attributes.Length != 0).OrderByDescending(b => ((ActionAttribute)b.attributes[0]).ActionPriority).Select(b => b.type))
            {
                // Attributes on one type run in reflection order, not by priority, and inherited
                // attributes are included.
                foreach (ActionAttribute attribute in type.GetCustomAttributes(typeof(ActionAttribute), true))
                {
                    attribute.Execute(type);
                }
            }
        }

        /// <summary>
        /// Executing a specific action.
        /// </summary>
        /// <param name="type">The type the attribute was added on.</param>
        public abstract void Execute(Type type);
    }

    /// <summary>
    /// Derivative of ActionAttribute that runs the action with a created instance.
    /// </summary>
    public abstract class InstanceAttribute : ActionAttribute
    {
        /// <summary>
        /// Executing a specific action.
        /// </summary>
        /// <param name="type">The type the attribute was registered on.</param>
        public override void Execute(Type type)
        {
            // A new instance is created on every Execute call, and non-public parameterless
            // constructors are allowed; a type without any parameterless constructor throws here.
            Execute(Activator.CreateInstance(type, true));
        }

        /// <summary>
        /// Executing a specific action.
        /// </summary>
        /// <param name="instance">An instance of the type the attribute was registered on.</param>
        public abstract void Execute(object instance);
    }
}
