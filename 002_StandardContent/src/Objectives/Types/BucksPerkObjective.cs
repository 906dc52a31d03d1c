/*
 * Defines an objective type that makes the objective iterate on perk purchases. Its editor schema
 * holds an iteration count (at least 1) and a perk type string, and the nested export script turns
 * them into tuning. GetTestTunable selects the purchase_perk_test variant of objective_test and
 * returns its tuple. Run sets the completion type to iterations and writes the perk type into the
 * test tuple as the bucks_type enum.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using System;
using Constructor.HelpPages;
using Constructor.NodeBases;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class BucksPerkObjective : StandardCompoPlug, IExportableTuningCompo
	{
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim buys a perk of the specified type (retail, club, vampire, etc).");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Has Perk Objective";

        /// <summary>
        /// Returns a new script on every call without using component or parameter, since Run reads
        /// its values through Compo.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Iterations", new IntegarPlug()
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });
            // Free text with a preset list that defaults to ClubBucks; Run exports the string
            // unchanged as the bucks_type enum value.
            schema.Add("PerkType", new StringPlug()
            {
                Label = "Perk Type",
                DefaultValue = "ClubBucks",
                PresetDirectory = "PerkType"
            });
        }

		public BucksPerkObjective() { }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "purchase_perk_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set("iterations_required_to_pass", PropertyMethods.GetObjectProp(Compo, "Iterations"));
                testTunable.Set<TunableEnum>("bucks_type", PropertyValueMethods.GetStringValue(Compo, "PerkType"));
            }
        }
    }
}
