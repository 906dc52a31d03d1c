/*
 * Defines a sim filter term that matches Sims by relationship bits, using a whitelist and a
 * blacklist. Each list holds items that reference RelBit elements, and batch-adding from the
 * RelBit preset folder is allowed. On export, the filter appends a "relationship_bit" tuple to
 * _filter_terms and writes the inverted flag into it. It then exports each list's items with that
 * tuple as the parameter. Each item's own export script casts the parameter back to the tuple and
 * appends its referenced bits to white_list or black_list.
 */
using System.Collections.Generic;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class RelationshipBitFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Relationship Bit";

        protected override void OnSetup(PropSchema schema)
        {
            // Whitelist items are WhitelistValue components; each one exports into the term's
            // white_list.
            schema.Add("Whitelist", ListPlug.Create(typeof(WhitelistValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Whitelist"
            }));

            // Blacklist items are BlacklistValue components; each one exports into the term's
            // black_list.
            schema.Add("Blacklist", ListPlug.Create(typeof(BlacklistValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Blacklist"
            }));

            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }

        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("relationship_bit");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The inverted flag is written before the lists are filled.
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);

                // testTunable is passed as the parameter that each BlacklistValue script casts and
                // writes into; the blacklist is exported before the whitelist.
                PropertyMethods.ExportCollectionCompos(Compo, "Blacklist", Tuning, null, testTunable);
                PropertyMethods.ExportCollectionCompos(Compo, "Whitelist", Tuning, null, testTunable);
            }
        }

        /// <summary>
        /// Holds one blacklist entry, a single RelBit reference. It depends on its parent filter's
        /// export to supply the target tuple.
        /// </summary>
        protected class BlacklistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            /// <summary>
            /// The parameter must be the relationship_bit tuple; a different type makes the cast
            /// throw.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
                {
                    var list = ((TunableTuple)parameter).Get<TunableList>("black_list");
                    // Converts the Value reference into export strings, which may be several
                    // values, and adds each one as a black_list item.
                    var value = RefPlug.GetExportStrings(component.GetObject("Value"));
                    
                    list.AddRange<TunableBasic>(value);
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value") { DefaultType = RefTypes.Input, PresetDirs = { "RelBit" } });
            }
        }

        /// <summary>
        /// Holds one whitelist entry, a single RelBit reference. It mirrors BlacklistValue but
        /// writes to white_list.
        /// </summary>
        protected class WhitelistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
                {
                    // The parameter is cast to the filter's tuple, so this script only works when
                    // it is exported through the parent's Run.
                    var list = ((TunableTuple)parameter).Get<TunableList>("white_list");
                    var value = RefPlug.GetExportStrings(component.GetObject("Value"));
                    list.AddRange<TunableBasic>(value);
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value") { DefaultType = RefTypes.Input, PresetDirs = { "RelBit" } });
            }
        }
    }
}
