/*
 * At startup, reads an embedded text resource of namespace pairs and adds extra FNV-32 hash keys
 * to the element and component plug registries. These keys let types now under a new namespace
 * also be found by the hash of their name under the old one. RegisterLegacyNamespaces opens the
 * resource, ParseContent splits it into pairs, and the two Register methods scan each registry's
 * name-to-type table.
 */
using Constructor.Attributes;
using Constructor.Registry;
using Constructor.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace StandardContent
{
    public static class LegacyActions
    {
        [RunOnStartup(Priority = -1)]
        public static void RegisterLegacyNamespaces()
        {
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("StandardContent.LegacyNamespaces.txt"))
            using (StreamReader rdr = new StreamReader(s))
                ParseContent(rdr.ReadToEnd());
        }

        private static void ParseContent(string result)
        {
            // Each line holds the new namespace, one space, then the old one; for "NewNs OldNs\r",
            // spl[0] is "NewNs" and the carriage return is stripped from spl[1], leaving "OldNs".
            string[] lines = result.Split('\n');
            foreach (string line in lines)
            {
                string[] spl = line.Split(' ');
                string newNamespace = spl[0];
                string oldNamespace = spl[1].Replace("\n", string.Empty).Replace("\r", string.Empty);
                RegisterElements(newNamespace, oldNamespace);
                RegisterComponents(newNamespace, oldNamespace);
            }
        }

        private static void RegisterComponents(string newNamespace, string oldNamespace)
        {
            foreach (KeyValuePair<string, Type> pair in CompoPlugReg.TypesByName)
            {
                if (pair.Key.StartsWith(newNamespace))
                    CompoPlugReg.LegacyBinaryKeys.Add(FNVHasher.FNV32(pair.Key.Replace(newNamespace, oldNamespace), false), pair.Value);
            }
        }

        private static void RegisterElements(string newNamespace, string oldNamespace)
        {
            foreach (KeyValuePair<string, Type> pair in ElementPlugReg.TypesByName)
            {
                if (pair.Key.StartsWith(newNamespace))
                    ElementPlugReg.LegacyBinaryKeys.Add(FNVHasher.FNV32(pair.Key.Replace(newNamespace, oldNamespace)), pair.Value);
            }
        }
    }
}
