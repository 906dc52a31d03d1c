/*
 * Defines a test component that checks the Sim's relationship with one chosen participant. It has
 * visible subject and target settings, an optional track, score bounds, and four lists of
 * relationship bits. Export adds a "relationship" variant and writes the score interval only when
 * a bound differs from its default. It then writes subject and target_sim as participant lists,
 * lets each bit-list entry append itself to the required or prohibited bits tuple chosen by its
 * subclass, and sets the track. The build script prepares the same four lists by key.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using System.Collections.Generic;

namespace StandardContent.TestConditions.Relationships
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class TargetRelationshipTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Relationships";

        public override string Label { get; } = "Targeted Relationships Test";

        public override string Notice { get; } = "The test will check the relationship status of the Sim with a specified participant.";

        protected override void OnSetup(PropSchema schema)
        {
            // The subject is stored under "Participant" and the target under "TargetParticipant",
            // which Run exports as subject and target_sim; unlike the subject, the target item is
            // built with "TargetSim" as its first argument.
            var participantSubject = ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions).");
            var participantTarget = ParticipantUtil.CreateParticipantSchemaItem("TargetSim", "TargetParticipant", "Target Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions).");
            // Both participant items are shown for editing and take part in export.
            participantSubject.Plug.IsHidden = false;
            participantTarget.Plug.IsHidden = false;
            schema.Add(participantSubject);
            schema.Add(participantTarget);

            // Optional track reference under "Track", with presets from the RelationshipTrack
            // directory; it is set on export even when left empty.
            schema.Add(new RefSchemaItemCreator("Track")
            {
                DefaultType = RefTypes.Input,
                PresetDirs = { "RelationshipTrack" },
                Label = "Track (optional, bit tests will still apply if empty)"
            });

            // Each bound defaults to its own limit, -100 and 100, so an untouched pair adds no
            // score interval to the tuning.
            schema.Add("LowerBound", new DoublePlug() { Label = "Lower Bound", Minimum = -100.0, Maximum = 100.0, DefaultValue = -100 });
            schema.Add("UpperBound", new DoublePlug() { Label = "Upper Bound", Minimum = -100.0, Maximum = 100.0, DefaultValue = 100 });
            // Each list holds entries of one RelBitValue subclass, which fixes the tuple and list
            // its bits are appended to; batch add offers RelBit presets.
            schema.Add("RequiredBitsAll", ListPlug.Create(typeof(RequiredBitsAllValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Required Bits (All)"
            }));

            schema.Add("RequiredBitsAny", ListPlug.Create(typeof(RequiredBitsAnyValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Required Bits (Any)"
            }));

            schema.Add("ProhibitedBitsAll", ListPlug.Create(typeof(ProhibitedBitsAllValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Prohibited Bits (All)"
            }));

            schema.Add("ProhibitedBitsAny", ListPlug.Create(typeof(ProhibitedBitsAnyValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Prohibited Bits (Any)"
            }));
        }

        

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            => Tuning.AddVariant<TunableTuple>("relationship");

            protected override void Run(TunableTuple testTunable)
            {
                // Bounds are read as Int32 values and written as their integer strings.
                var boundL = PropGetter.GetValueAsInt32(Compo, "LowerBound");
                var boundU = PropGetter.GetValueAsInt32(Compo, "UpperBound");
                // Only bounds that have moved are written. For example, -100 and 40 write just
                // upper_bound "40" under relationship_score_interval, while the defaults write no
                // interval.
                if (boundL > -100 || boundU < 100)
                {
                    var interval = testTunable.Get<TunableTuple>("relationship_score_interval");
                    if (boundL > -100)
                    {
                        interval.Set("lower_bound", boundL.ToString());
                    }
                    if (boundU < 100)
                    {
                        interval.Set("upper_bound", boundU.ToString());
                    }
                }
                // Both participants are exported from their stored settings only; the
                // AutoParticipant copied in GetExportScript is not passed to either call.
                ParticipantUtil.HandleParticipantPropertyExportAsList(this, testTunable, "subject", "Participant");
                ParticipantUtil.HandleParticipantPropertyExportAsList(this, testTunable, "target_sim", "TargetParticipant");
                // Each bit list's entries export into this test's tuple, appending to match_any or
                // match_all under the required or prohibited bits tuple.
                PropertyMethods.ExportCollectionCompos(this, "RequiredBitsAny", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "RequiredBitsAll", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "ProhibitedBitsAny", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "ProhibitedBitsAll", testTunable);
                // The track is set last and whether or not it was filled; an empty track still
                // leaves the bit tests in force.
                testTunable.Set("track", PropGetter.GetObject(this.Compo, "Track"));
            }
        }

        /// <summary>
        /// The parameter is cast to TestConExportParams to copy AutoParticipant, so callers pass
        /// that type despite the null default.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        /// <summary>
        /// Builds the four bit lists by the same keys OnSetup adds and Run exports; renaming one
        /// key means changing all three places.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter = null)
        => new RelayBuildScript((script) =>
        {
            PropertyMethods.BuildCollectionCompos(script, "RequiredBitsAny");
            PropertyMethods.BuildCollectionCompos(script, "RequiredBitsAll");
            PropertyMethods.BuildCollectionCompos(script, "ProhibitedBitsAny");
            PropertyMethods.BuildCollectionCompos(script, "ProhibitedBitsAll");
        });

        /// <summary>
        /// Base entry for the bit lists. It stores one RelBit reference under "Value", and its
        /// subclasses name the target tuple and list.
        /// </summary>
        protected abstract class RelBitValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public abstract string ListTunableName { get; }

            public abstract string TupleTunableName { get; }

            /// <summary>
            /// The parameter must be the test's TunableTuple. The export goes to the
            /// TupleTunableName tuple, then to the ListTunableName list, and adds the export
            /// strings of "Value". For example, a ProhibitedBitsAllValue entry lands in
            /// prohibited_relationship_bits/match_all.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) =>
                new RelayExportScript(script => ((TunableTuple)parameter)
                    .Get<TunableTuple>(TupleTunableName)
                    .Get<TunableList>(ListTunableName)
                    .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))));

            protected override void OnSetup(PropSchema schema)
            => schema.Add(new RefSchemaItemCreator("Value")
            {
                DefaultType = RefTypes.Input,
                PresetDirs = { "RelBit" }
            });
        }
        /// <summary>
        /// Required and prohibited pairs each share one tuple name and differ only in whether
        /// entries go to match_all or match_any.
        /// </summary>
        protected class RequiredBitsAllValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_all";

            public override string TupleTunableName { get; } = "required_relationship_bits";
        }
        protected class RequiredBitsAnyValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_any";

            public override string TupleTunableName { get; } = "required_relationship_bits";
        }
        protected class ProhibitedBitsAllValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_all";

            public override string TupleTunableName { get; } = "prohibited_relationship_bits";
        }
        protected class ProhibitedBitsAnyValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_any";

            public override string TupleTunableName { get; } = "prohibited_relationship_bits";
        }
    }
}
