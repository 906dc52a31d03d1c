/*
 * Defines an objective that iterates as the Sim forms new relationships. The schema asks for how
 * many relationships are needed and for a list of relationship bits labelled as any-match. Run
 * tunes a relationship test raised by the AddRelationshipBit event, and completion is counted in
 * unique targets. Each list entry is a RequiredBitsAnyValue whose own export script receives the
 * test tuple as its parameter and adds its bit to required_relationship_bits/match_any.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class RelationshipNewObjective : StandardCompoPlug, IExportableTuningCompo
	{
		#region IExportableTuningCompo methods

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        #endregion

		#region CompoPlug overrides

        protected override void SetupSchema(PropSchema schema)
        {
            // Just the number of relationships
            schema.Add("NumberOfRelationships", new IntegarPlug() { Label = "Number of Relationships", Minimum = 1, DefaultValue = 1 });

            // Add a "RequiredBitsAny" list
			schema.Add(new ListItemCreator("RequiredBitsAny")
			{
				PresetDirectories = { "RelBit" },
				Plugs = new[] { CompoPlugReg.Get<RequiredBitsAnyValue>() },
				Label = "Required Bits (Any)"
			});
        }

	    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
	        "The objective will iterate when the Sim enters into a type of relationship with a Sim (makes a friend, enemy, romantic partner, etc).");

        #endregion

		#region Overrides

        public override string Label { get; } = "New Relationships Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "relationship");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Calculate overall objective parameters
                Tuning.Set<TunableVariant>("objective_completion_type", "unique_targets").Set("unique_targets_required_to_pass", Compo.GetObjectProp("NumberOfRelationships", true));

                // Set the testTunable for this iteration
                testTunable.Set("num_relations", "1");

                // Export relationship lists
                Compo.ExportCollectionCompos(this, "RequiredBitsAny", testTunable);

                // Target sim - any sim (just me here, not the initiating sim!)
                testTunable.Get<TunableList>("target_sim").Add<TunableEnum>("TargetSim");

                // Event that can trigger this test
                testTunable.Set<TunableEnum>("test_event", "AddRelationshipBit");
            }
        }

        #endregion

		#region Internal
		
		/// <summary>
		/// Base for list entries that each hold one relationship bit reference. Subclasses choose
		/// which tuple, and which list inside it, the bit is added to.
		/// </summary>
		protected abstract class RelBitValue : ListValueComponentPlug, IExportableTuningCompo
		{
			public abstract string ListTunableName { get; }
			
			public abstract string TupleTunableName { get; }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                // The relay captures component and parameter and runs later. If parameter is not a
                // TunableTuple, the cast throws InvalidCastException. The bit's export strings are
                // added to the list named by the subclass.
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter)
                        .Get<TunableTuple>(TupleTunableName)
                        .Get<TunableList>(ListTunableName)
                        .AddRange(component.GetObjectProp("Value", true).GetExportStrings());
                });
            }

            protected override void SetupSchema(PropSchema schema)
			{
                schema.Add(new RefSchemaItemCreator("Value")
				{
					PresetDirs = { "RelBit" },
					DefaultType = RefTypes.Normal
				});
			}
		}
		
		/// <summary>
		/// Routes each bit to required_relationship_bits/match_any, the list the schema labels
		/// Required Bits (Any).
		/// </summary>
		protected class RequiredBitsAnyValue : RelBitValue
		{
			public override string ListTunableName { get; } = "match_any";
			
			public override string TupleTunableName { get; } = "required_relationship_bits";
		}
		
		#endregion
	}
}
