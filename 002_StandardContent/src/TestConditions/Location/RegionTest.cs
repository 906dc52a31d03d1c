/*
 * Defines a region test condition with a whitelist and a blacklist of region references. Each list
 * holds WhitelistValue or BlacklistValue items. At export, Run adds a region variant and calls
 * PropertyMethods.ExportCollectionCompos once per list with it. Each item's own export script
 * appends its reference strings to the enabled variant of whitelist or blacklist. No participant
 * is written, and the item plugs expect their export parameter to be a TunableTuple rather than a
 * TestConExportParams.
 */
using System.Collections.Generic;
using Constructor;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Attributes;
using StandardContent.Buffs;
using Constructor.Interfaces;

namespace StandardContent.TestConditions.Location
{
    [AcceptedByElement ( typeof ( TestConditionSet ) ) ]
    public class RegionTest : StandardCompoPlug , ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Region Test";
        public override string GroupLabel { get; } = "Location";
        public override bool AllowMultiple { get; } = true;

        /// <summary>
        /// parameter must be a non-null TestConExportParams for the AutoParticipant read, as in the
        /// other tests.
        /// </summary>
        public ExportScript GetExportScript ( Component component , object parameter )
        {
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant };
        }

        protected override void OnSetup ( PropSchema schema )
        {
            // The item type passed to ListPlug.Create ties entries of this list to WhitelistValue,
            // and so to the whitelist key. The Blacklist plug below is built the same way with
            // BlacklistValue.
            schema.Add(
                "Whitelist", 
                ListPlug.Create(
                    typeof ( WhitelistValue ),
                    new ListPlugBuildOptions()
                    {
                        ShouldAutoBuild = true ,
                        Label = "Whitelist" ,
                        BatchAddPresetDirectories = new List<string>()
                        { "Region" }
                    } ) );

            schema.Add(
                "Blacklist",
                ListPlug.Create(
                    typeof( BlacklistValue ),
                    new ListPlugBuildOptions()
                    {
                        ShouldAutoBuild = true ,
                        Label = "Blacklist" ,
                        BatchAddPresetDirectories = new List<string>()
                        { "Region" }
                    } ) );
        }

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable ()
            {
                return Tuning.AddVariant<TunableTuple>( "region" );
            }

            protected override void Run ( TunableTuple testTunable )
            {
                // Whitelist is exported before Blacklist, each time with testTunable. The item
                // scripts cast their parameter to TunableTuple and write whitelist or blacklist
                // into that tuple.
                PropertyMethods.ExportCollectionCompos( this, "Whitelist" , testTunable );
                PropertyMethods.ExportCollectionCompos( this, "Blacklist" , testTunable );
            }
        }

        /// <summary>
        /// One whitelist entry, holding a single region reference under Value.
        /// </summary>
        protected class WhitelistValue : ListValueComponentPlug , ILegacyExportableTuningCompo
        {
            /// <summary>
            /// The lambda is not run here; it is handed to RelayExportScript. When it runs,
            /// parameter must be a TunableTuple or the cast throws. The lambda then selects the
            /// enabled variant of whitelist as a list and appends every export string of the Value
            /// reference with AddRange.
            /// </summary>
            public ExportScript GetExportScript ( Component component , object parameter )
            {
                return new RelayExportScript( x =>
                {
                    ( ( TunableTuple ) parameter ).SetVariant<TunableList>( "whitelist" , "enabled" )
                        .AddRange<TunableBasic>( RefPlug.GetExportStrings(
                                                                 PropGetter.GetObject(
                                                                     component , "Value"
                                                                 )
                                                             )
                                                      );
                } );
            }

            protected override void OnSetup ( PropSchema schema )
            {
                // The reference is stored under Value, the key the export lambda reads, and takes
                // its presets from the Region directory.
                schema.Add(
                    new RefSchemaItemCreator( "Value" )
                    {
                        DefaultType = RefTypes.Input ,
                        PresetDirs = { "Region" } ,
                    }
                );
            }
        }

        /// <summary>
        /// One blacklist entry, the counterpart of WhitelistValue.
        /// </summary>
        protected class BlacklistValue : ListValueComponentPlug , ILegacyExportableTuningCompo
        {
            /// <summary>
            /// Mirrors the whitelist export but writes into the enabled variant of blacklist, and
            /// the same TunableTuple precondition on parameter applies.
            /// </summary>
            public ExportScript GetExportScript ( Component component , object parameter )
            {
                return new RelayExportScript( x =>
                {
                    ( ( TunableTuple ) parameter ).SetVariant<TunableList>( "blacklist" , "enabled" )
                        .AddRange<TunableBasic>( RefPlug.GetExportStrings(
                                                                 PropGetter.GetObject(
                                                                     component , "Value"
                                                                 )
                                                             )
                                                      );
                } );
            }

            protected override void OnSetup ( PropSchema schema )
            {
                // Like the whitelist item, this reference takes its presets from the Region
                // directory.
                schema.Add(
                    new RefSchemaItemCreator( "Value" )
                    {
                        DefaultType = RefTypes.Input ,
                        PresetDirs = { "Region" }
                    }
                );
            }
        }
    }
}
