/*
 * A registry of element plugs that creates one instance per type on first request. Each instance
 * is indexed three ways: by type, by a 32-bit FNV hash of the type's full name, and by the full
 * name itself. Saved binary keys and type names therefore resolve to the same plug object.
 */
using System;
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.Utilities;

namespace Constructor.Registry
{
    public static class ElementPlugReg
    {
        public static Dictionary<uint, ElementPlug> BinaryKeys { get; } = new Dictionary<uint, ElementPlug>();
        /// <summary>
        /// Plug types by the keys of their former full names, for projects saved before a move.
        /// </summary>
        public static Dictionary<uint, Type> LegacyBinaryKeys { get; } = new Dictionary<uint, Type>();
        public static Dictionary<Type, ElementPlug> Instances { get; } = new Dictionary<Type, ElementPlug>();
        public static Dictionary<string, Type> TypesByName { get; } = new Dictionary<string, Type>();

        public static T Get<T>() where T : ElementPlug
        {
            return (T)Get(typeof(T));
        }

        public static ElementPlug Get(string typeName)
        {
            return Get(GetTypeFromString(typeName));
        }

        public static ElementPlug Get(Type type)
        {
            // The instance is created on first request and reused after that.
            if (!Instances.ContainsKey(type))
                CreateInstance(type);
            return Instances[type];
        }

        public static Type GetTypeFromString(string typeString)
        {
            // Only names of types already created are found, and any other name throws
            // KeyNotFoundException.
            return TypesByName[typeString];
        }

        public static void RegisterAll(IEnumerable<Type> types)
        {
            // Abstract types and types not assignable to ElementPlug are skipped, and each
            // remaining type is instantiated through Get.
            foreach (var type in types)
                if (!type.IsAbstract)
                    if (typeof(ElementPlug).IsAssignableFrom(type))
                        Get(type);
        }

        private static ElementPlug CreateInstance(Type type)
        {
            // The type needs a public parameterless constructor.
            var plug = (ElementPlug)Activator.CreateInstance(type);
            Instances.Add(type, plug);
            // Add throws when two types' full names give the same hash or the same name.
            BinaryKeys.Add(FNVHasher.FNV32(type.FullName), plug);
            TypesByName.Add(type.FullName, type);
            return plug;
        }
    }
}
