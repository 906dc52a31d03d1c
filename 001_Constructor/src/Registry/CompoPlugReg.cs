using Constructor.Components;
using Constructor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Registry
{
    /// <summary>
    /// Every component plug receives an instance, a 32-Bit-key and a type label.
    /// The key is the FNV-32 hash of the plug type's full name and is used in saving names in project files.
    /// Plugs are registered through <see cref="RegisterAll(IEnumerable{Type})"/>, which creates an instance
    /// of every non-abstract type deriving from <see cref="CompoPlugBase"/>.
    /// </summary>
    public static class CompoPlugReg
    {
        /// <summary>
        /// Gets the instance of a registered component plug type.
        /// </summary>
        /// <typeparam name="T">The type of the component plug.</typeparam>
        /// <returns>The requested instance.</returns>
        public static T Get<T>() where T : CompoPlugBase
        {
            // The cast cannot fail for a registered T, since instances are stored under their own
            // type.
            return (T)Get(typeof(T));
        }

        /// <summary>
        /// Gets the instance of a registered component plug type.
        /// </summary>
        /// <param name="type">The type of the component plug.</param>
        /// <returns>The requested instance.</returns>
        public static CompoPlugBase Get(string type)
        {
            // Throws KeyNotFoundException if the full type name was never registered. Lookup is by
            // FullName, so a short name will not match.
            return Get(TypesByName[type]);
        }

        /// <summary>
        /// <see cref="Dictionary{TKey, TValue}"/> storing all <see cref="CompoPlugBase"/> instances mapped by their key.
        /// </summary>
        public static Dictionary<uint, CompoPlugBase> BinaryKeys { get; } = new Dictionary<uint, CompoPlugBase>();

        /// <summary>
        /// <see cref="Dictionary{TKey, TValue}"/> storing plug types mapped by the keys of their former full names.
        /// </summary>
        public static Dictionary<uint, Type> LegacyBinaryKeys { get; } = new Dictionary<uint, Type>();

        /// <summary>
        /// <see cref="Dictionary{TKey, TValue}"/> storing all <see cref="CompoPlugBase"/> instances mapped by their type.
        /// </summary>
        public static Dictionary<Type, CompoPlugBase> Instances { get; } = new Dictionary<Type, CompoPlugBase>();

        /// <summary>
        /// <see cref="Dictionary{TKey, TValue}"/> storing <see cref="Type"/>s mapped by the type's name.
        /// </summary>
        public static Dictionary<string, Type> TypesByName { get; } = new Dictionary<string, Type>();

        /// <summary>
        /// Gets the instance of a registered component plug type.
        /// </summary>
        /// <param name="type">The type of the component plug.</param>
        /// <returns>The requested instance.</returns>
        public static CompoPlugBase Get(Type type)
        {
            // Lazily creates and registers the plug on first request, so Get also registers types
            // that RegisterAll never saw.
            if (!Instances.ContainsKey(type))
                CreateInstance(type);

            return Instances[type];
        }

        /// <summary>
        /// Registers a <see cref="IEnumerable"/> of <see cref="Type"/> for free access.
        /// </summary>
        /// <param name="types">An <see cref="IEnumerable"/> of <see cref="Type"/>s.</param>
        public static void RegisterAll(IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                // Abstract types and unrelated types are skipped silently; Get is called only for
                // concrete CompoPlugBase subclasses, and repeated types are ignored because Get reuses
                // an existing instance.
                if (!type.IsAbstract && typeof(CompoPlugBase).IsAssignableFrom(type))
                {
                    Get(type);
                }
            }
        }

        private static CompoPlugBase CreateInstance(Type type)
        {
            CompoPlugBase instance = (CompoPlugBase)Activator.CreateInstance(type);
            // Registration order matters: if the FNV-32 key of a second type collides with an
            // existing one, BinaryKeys.Add throws after Instances already holds the type, leaving
            // the registries out of step.
            Instances.Add(type, instance);
            // The key is derived from the full type name, so renaming or moving a plug class
            // changes its key and breaks matching against previously saved projects.
            BinaryKeys.Add(FNVHasher.FNV32(type.FullName, false), instance);

            // TypesByName uses the same FullName as the hash, so a saved name and its key both
            // resolve to the same type.
            TypesByName.Add(type.FullName, type);
            return instance;
        }
    }
}
