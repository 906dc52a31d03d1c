/*
 * Defines an objective that passes when the Sim has some number of relationships carrying given
 * bits. The schema asks for a count, where 0 means no count, and for a list of relationship bits.
 * Run tunes a relationship test over all of the Sim's relationships, and completion comes from the
 * test result rather than from iterations. Bit entries are RequiredBitsAnyValue items whose export
 * scripts receive the test tuple and add their bit to required_relationship_bits/match_any.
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
	public class RelationshipObjective : StandardCompoPlug, IExportableTuningCompo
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
            schema.Add("NumberOfRelationships", new IntegarPlug() { Label = "Number of Relationships", Minimum = 0, DefaultValue = 0 });

            // Add a "RequiredBitsAny" list
			schema.Add(new ListItemCreator("RequiredBitsAny")
			{
				PresetDirectories = { "RelBit" },
				Plugs = new[] { CompoPlugReg.Get<RequiredBitsAnyValue>() },
				Label = "Required Bits (Any)"
			});
        }

	    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
	        "The objective will pass if the Sim has a certain number of relationships of a certain type.");

        #endregion

		#region Overrides

        public override string Label { get; } = "Total Relationships Objective";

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
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // If given, we're looking for a specific amount
                int count = Compo.GetInt32Value("NumberOfRelationships");
                // num_relations is written only for a non-zero count: a value of 4 writes "4",
                // while 0 leaves the field out.
                if (count != 0)
                {
                    // Num relations?
                    testTunable.Set("num_relations", count.ToString());
                }

                // Export relationship lists
                Compo.ExportCollectionCompos(this, "RequiredBitsAny", testTunable);

                // Target sim - any sim (just me here, not the initiating sim!)
                testTunable.Get<TunableList>("target_sim").Add<TunableEnum>("AllRelationships");
            }
        }

        #endregion

		#region Internal
		
		/// <summary>
		/// This class's own nested base; CompoPlugReg.Get&lt;RequiredBitsAnyValue&gt;() in
		/// SetupSchema resolves to the subclass declared here, not to the one in
		/// RelationshipNewObjective.
		/// </summary>
		protected abstract class RelBitValue : ListValueComponentPlug, IExportableTuningCompo
		{
			public abstract string ListTunableName { get; }
			
			public abstract string TupleTunableName { get; }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                // Runs later with the captured parameter; a parameter that is not a TunableTuple
                // makes the cast throw. Each entry adds its bit's export strings to the list
                // chosen by the subclass.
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
		/// Sends bits to required_relationship_bits/match_any, the list shown as Required Bits
		/// (Any).
		/// </summary>
		protected class RequiredBitsAnyValue : RelBitValue
		{
			public override string ListTunableName { get; } = "match_any";
			
			public override string TupleTunableName { get; } = "required_relationship_bits";
		}
		
		#endregion
	}
}
