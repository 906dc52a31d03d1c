/*
 * Defines a test component that checks the Sim's relationships with every Sim it knows, usable in
 * both standard and holiday test condition sets. Its settings are a required count, an optional
 * track, score bounds, four lists of relationship bits, and two hidden legacy participant
 * settings. Export adds a "relationship" variant and writes the count and the score interval only
 * when they differ from their defaults. It then writes the participants as lists, hands each
 * bit-list entry to its own item export, and sets the track. The nested RelBitValue subclasses are
 * the entries those four lists hold, and the build script prepares the same four lists by key.
 */
using System.Collections.Generic;
using System.Linq;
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

namespace StandardContent.TestConditions.Relationships
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    [AcceptedByElement(typeof(HolidayTestConditionSet), 0)]
    public class RelationshipTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Relationships";

        public override string Notice { get; } = "The test will check the relationship status of all the Sims the Sim knows.";

        public override string Label { get; } = "All Relationships Test";

        protected override void OnSetup(PropSchema schema)
        {
            // Minimum 0 keeps negative counts out. A value of 0 means every relationship must meet
            // the conditions, and Run then leaves num_relations unwritten.
            schema.Add("NumberOfRelationships", new IntegarPlug()
            {
                Label = "Number of Relationships",
                Minimum = 0,
                DefaultValue = 0,
                Notice = "Set this to 1 or more to only require a certain number of relationships. If this is kept at 0, ALL the Sim's relationships will need to meet the conditions; therefore, this should only be done if the test is intended to prohibit the Sim from having a certain type of relationship (for example, the Sim is single or has no enemies)."
            });

            // Optional track reference under "Track", defaulting to an input value with presets
            // from the RelationshipTrack directory; Run sets it in the tuning whether or not it
            // was filled.
            schema.Add(new RefSchemaItemCreator("Track")
            {
                DefaultType = RefTypes.Input,
                PresetDirs = { "RelationshipTrack" },
                Label = "Track (optional, bit tests will still apply if empty)"
            });

            // Both bounds span -100 to 100, and each default sits at its own limit, so untouched
            // bounds produce no score interval on export.
            schema.Add("LowerBound", new DoublePlug() { Label = "Lower Bound", Minimum = -100.0, Maximum = 100.0, DefaultValue = -100 });
            schema.Add("UpperBound", new DoublePlug() { Label = "Upper Bound", Minimum = -100.0, Maximum = 100.0, DefaultValue = 100 });
            // Each list holds entries of the given RelBitValue subclass, and that subclass decides
            // which tuning list an entry lands in; batch add offers presets from RelBit.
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

            // Legacy subject and target settings, stored under "Participant" and
            // "TargetParticipant", which are the keys Run exports as subject and target_sim.
            var participantSubject = ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Legacy - Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions).");
            var participantTarget = ParticipantUtil.CreateParticipantSchemaItem(null, "TargetParticipant", "Legacy - Target Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions).");
            // Both plugs are marked hidden before being added, yet Run still exports whatever they
            // hold.
            participantSubject.Plug.IsHidden = true;
            participantTarget.Plug.IsHidden = true;
            schema.Add(participantSubject);
            schema.Add(participantTarget);
        }

        

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            => Tuning.AddVariant<TunableTuple>("relationship");

            protected override void Run(TunableTuple testTunable)
            {
                // The count is written only when positive. For example, 3 exports num_relations as
                // "3", while the default 0 leaves the field out entirely.
                var numRelations = PropGetter.GetValueAsInt32(Compo, "NumberOfRelationships");
                if (numRelations > 0)
                {
                    testTunable.Set("num_relations", numRelations.ToString());
                }
                // The bounds are read through GetValueAsInt32, so they reach the tuning as integer
                // strings.
                var boundL = PropGetter.GetValueAsInt32(Compo, "LowerBound");
                var boundU = PropGetter.GetValueAsInt32(Compo, "UpperBound");
                // The interval tuple is fetched only if at least one bound has moved. For example,
                // lower -20 with upper 100 writes just lower_bound "-20"; -100 and 100 write no
                // relationship_score_interval at all.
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
                // Only the subject receives AutoParticipant; target_sim is exported from its
                // stored setting alone.
                ParticipantUtil.HandleParticipantPropertyExportAsList(this, testTunable, "subject", "Participant", this.AutoParticipant);
                ParticipantUtil.HandleParticipantPropertyExportAsList(this, testTunable, "target_sim", "TargetParticipant");
                // Each call passes this test's tuple to the list's entries. Each entry appends its
                // bit to the matching list, so the Any and All lists of one kind fill match_any
                // and match_all inside the same tuple.
                PropertyMethods.ExportCollectionCompos(this, "RequiredBitsAny", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "RequiredBitsAll", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "ProhibitedBitsAny", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "ProhibitedBitsAll", testTunable);
                // The track is set even when empty; the label promises the bit tests still apply
                // in that case.
                testTunable.Set("track", PropGetter.GetObject(this.Compo, "Track"));
            }
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        /// <summary>
        /// Runs the collection build step for the same four bit-list keys that OnSetup registers
        /// and Run exports, so those strings must match in all three places.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter)
        => new RelayBuildScript((script) =>
        {
            PropertyMethods.BuildCollectionCompos(script, "RequiredBitsAny");
            PropertyMethods.BuildCollectionCompos(script, "RequiredBitsAll");
            PropertyMethods.BuildCollectionCompos(script, "ProhibitedBitsAny");
            PropertyMethods.BuildCollectionCompos(script, "ProhibitedBitsAll");
        });

        /// <summary>
        /// Base entry for the four bit lists. It holds one relationship-bit reference under
        /// "Value", and its subclasses supply the names of the tuple and list it writes into.
        /// </summary>
        protected abstract class RelBitValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public abstract string ListTunableName { get; }

            public abstract string TupleTunableName { get; }

            /// <summary>
            /// The parameter must be the test's TunableTuple. The export walks from it to the
            /// TupleTunableName tuple, then to the ListTunableName list, and appends the export
            /// strings of "Value". For example, a RequiredBitsAnyValue entry appends to
            /// required_relationship_bits/match_any.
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
        /// The four subclasses cover required or prohibited, matched by all or any. The two
        /// required ones share the required_relationship_bits tuple and differ only in list name,
        /// and the prohibited pair works the same way.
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
