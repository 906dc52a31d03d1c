/*
 * Adds the "Total Relationships Objective" type. The schema takes a relationship count and a list
 * of relationship bits, and NewExportScript writes a "relationship" objective_test judged directly
 * by its test result. Unlike the new-relationship type there is no branching: target_sim is always
 * AllRelationships and the completion type is always use_test_result. Bit entries export
 * themselves into the test tuple's required_relationship_bits/match_any list through nested
 * RelBitValue classes that mirror those in RelationshipNewObjective.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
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

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class RelationshipObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has a certain number of relationships of a certain type.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Total Relationships Objective";

        protected override void OnSetup(PropSchema schema)
        {
            // Minimum and default are 0, and 0 means the count is left out of the export entirely.
            schema.Add("NumberOfRelationships", new IntegarPlug
            {
                Label = "Number of Relationships",
                Minimum = 0,
                DefaultValue = 0
            });

            schema.Add("RequiredBitsAny", ListPlug.Create(typeof(RequiredBitsAnyValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Required Bits (Any)"
            }));
        }

        /// <summary>
        /// Returns a new script regardless of its arguments; Run reads the values from Compo.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected abstract class RelBitValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public abstract string ListTunableName { get; }

            public abstract string TupleTunableName { get; }

            /// <summary>
            /// Appends the Value reference's export strings to the ListTunableName list inside the
            /// TupleTunableName tuple. The parameter has to be a TunableTuple: here, the test tuple
            /// passed from Run.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => { ((TunableTuple)parameter).Get<TunableTuple>(TupleTunableName).Get<TunableList>(ListTunableName).AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))); });

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value")
                {
                    DefaultType = RefTypes.Input,
                    PresetDirs = { "RelBit" }
                });
            }
        }

        protected class RequiredBitsAnyValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_any";

            public override string TupleTunableName { get; } = "required_relationship_bits";
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "relationship");
            }

            protected override void Run(TunableTuple testTunable)
            {
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                var intValue = PropGetter.GetValueAsInt32(Compo, "NumberOfRelationships");
                // Only a non-zero count is written, so 0 omits num_relations while 4 writes "4".
                if (intValue != 0)
                    testTunable.Set<TunableBasic>("num_relations", intValue.ToString());
                // Each bit entry writes into required_relationship_bits/match_any inside
                // testTunable.
                this.ExportCollectionCompos("RequiredBitsAny", testTunable);
                testTunable.Get<TunableList>("target_sim").Add<TunableEnum>("AllRelationships");
            }
        }
    }
}
