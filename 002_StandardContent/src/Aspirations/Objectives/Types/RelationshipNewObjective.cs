/*
 * Adds the "Relationships Objective" type to an Objective element. Its schema collects a count, a
 * list of relationship bits and a NewOnly switch, and its export script turns them into a
 * "relationship" objective_test. BaseExportScript branches on NewOnly. One branch counts unique
 * targets gained through AddRelationshipBit events, and the other counts the Sim's existing
 * relationships. Each Required Bits entry is a RequiredBitsAnyValue, which exports itself into
 * required_relationship_bits/match_any once Run hands the collection the test tuple.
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
    public class RelationshipNewObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim enters into a type of relationship with a Sim (makes a friend, enemy, romantic partner, etc).");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Relationships Objective";

        protected override void OnSetup(PropSchema schema)
        {
            // The minimum is 1 here, unlike the total-relationships type, because with NewOnly the
            // count becomes the number of unique targets required to pass.
            schema.Add("NumberOfRelationships", new IntegarPlug
            {
                Label = "Number of Relationships",
                Minimum = 1,
                DefaultValue = 1
            });

            schema.Add("RequiredBitsAny", ListPlug.Create(typeof(RequiredBitsAnyValue), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string> { "RelBit" },
                Label = "Required Bits (Any)"
            }));

            schema.Add("NewOnly", new BooleanPlug
            {
                Label = "New Relationships Only", 
                DefaultValue = true, 
                HelpInfo = HelpInfo.CreateSimple("If checked, the objective will only count relationship bits added after the objective is unlocked. If unchecked, it will count all the relationships the Sim currently has.")
            });
        }

        /// <summary>
        /// Both arguments are ignored and a fresh script is returned each time; Run reads the
        /// values from the component through Compo.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        /// <summary>
        /// Base for relationship-bit list entries, where subclasses supply only the tuple and list
        /// names. The export script walks from the parameter to the TupleTunableName tuple, then to
        /// the ListTunableName list, and appends the export strings of the entry's Value reference.
        /// The cast requires the parameter to be a TunableTuple: the test tuple that Run passes in.
        /// </summary>
        protected abstract class RelBitValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public abstract string ListTunableName { get; }

            public abstract string TupleTunableName { get; }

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

        /// <summary>
        /// Routes entries to required_relationship_bits then match_any, so every bit listed here
        /// lands in one any-of list.
        /// </summary>
        protected class RequiredBitsAnyValue : RelBitValue
        {
            public override string ListTunableName { get; } = "match_any";

            public override string TupleTunableName { get; } = "required_relationship_bits";
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "relationship");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // With NewOnly set, the count moves to unique_targets_required_to_pass while
                // num_relations is fixed at 1. For example, NumberOfRelationships 3 writes
                // unique_targets_required_to_pass 3 and num_relations "1", with target TargetSim
                // and event AddRelationshipBit.
                if (PropGetter.GetValueAsBool(Compo, "NewOnly"))
                {
                    Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_targets").Set<TunableBasic>("unique_targets_required_to_pass", PropGetter.GetObject(Compo, "NumberOfRelationships"));
                    testTunable.Set<TunableBasic>("num_relations", "1");
                    testTunable.Get<TunableList>("target_sim").Add<TunableEnum>("TargetSim");
                    testTunable.Set<TunableEnum>("test_event", "AddRelationshipBit");
                }
                else
                {
                    // With NewOnly cleared, the count goes straight into num_relations against
                    // AllRelationships, and this branch does not set objective_completion_type.
                    testTunable.Set<TunableBasic>("num_relations", PropGetter.GetObject(Compo, "NumberOfRelationships"));
                    testTunable.Get<TunableList>("target_sim").Add<TunableEnum>("AllRelationships");
                }
                
                // Runs each Required Bits entry's export script with testTunable as its parameter,
                // filling the match_any list that RelBitValue reaches.
                this.ExportCollectionCompos("RequiredBitsAny", testTunable);
            }
        }
    }
}
