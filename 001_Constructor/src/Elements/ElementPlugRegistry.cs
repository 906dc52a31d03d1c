using System;
using System.Collections.Generic;
using Constructor.GeneralUtilities;

namespace Constructor.Elements
{
    /// <summary>
    /// Holds one shared instance per plug type, created lazily and indexed by type, by full type
    /// name and by the FNV32 hash of the full name.
    /// </summary>
    public static class ElementPlugRegistry
    {
        public static Dictionary<uint, ElementPlug> BinaryKeys { get; } = new Dictionary<uint, ElementPlug>();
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
            if (!Instances.ContainsKey(type))
                CreateInstance(type);
            return Instances[type];
        }

        public static Type GetTypeFromString(string typeString)
        {
            // Throws KeyNotFoundException for any name not yet registered through Get or
            // RegisterAll.
            return TypesByName[typeString];
        }

        public static void RegisterAll(List<Type> types)
        {
            // Only concrete ElementPlug types are instantiated. Each needs a public parameterless
            // constructor.
            foreach (var type in types)
                if (!type.IsAbstract)
                    if (typeof(ElementPlug).IsAssignableFrom(type))
                        Get(type);
        }

        private static ElementPlug CreateInstance(Type type)
        {
            var plug = (ElementPlug)Activator.CreateInstance(type);
            Instances.Add(type, plug);
            // Add throws if another type has already taken this hash.
            BinaryKeys.Add(FNVHasher.FNV32(type.FullName), plug);
            TypesByName.Add(type.FullName, type);
            return plug;
        }
    }
}
