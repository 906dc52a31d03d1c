/*
 * Adds the "Situation Objective" type. The schema takes an iteration count, an optional medal
 * level and a list of allowed situations. BaseExportScript writes a situation_running_test
 * objective_test with an iterations completion type. Level 0 stands for "no level", so the level
 * variant is enabled only for higher values. Each Allowed Situations entry is a Value plug; when
 * exported with the test tuple as its parameter, it enables situation_whitelist and appends its
 * situation reference.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Situations.Base;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class SituationObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim is in a specified situation (for example, a social event).");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Situation Objective";

        protected override void OnSetup(PropSchema schema)
        {
            // At least 1, since the value becomes iterations_required_to_pass.
            schema.Add("Iterations", new IntegarPlug
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1,
            });

            // 0 is allowed as the default and means no medal level is exported.
            schema.Add("Level", new IntegarPlug
            {
                Label = "Medal Level (1 = Bronze, 2 = Silver, 3 = Gold)",
                Minimum = 0,
                DefaultValue = 0
            });

            // Entries are Value plugs holding references to Situation elements.
            schema.Add("AllowedSituations", ListPlug.Create(typeof(Value), typeof(Situation), new ListPlugBuildOptions
            {
                Label = "Allowed Situations",
                ShouldAutoBuild = true
            }));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            /// <summary>
            /// Sets the situation_whitelist variant to enabled on the parameter tuple and appends
            /// this entry's reference strings to the list that call returns. The parameter must be
            /// the TunableTuple that Run passes in.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => { ((TunableTuple)parameter).SetVariant<TunableList>("situation_whitelist", "enabled").AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))); });
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Situation))
                {
                    DefaultType = RefTypes.Input
                });
            }
        }
        
        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "situation_running_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Iterations goes unchanged into iterations_required_to_pass, so 2 writes 2.
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set<TunableBasic>("iterations_required_to_pass", PropGetter.GetObject(Compo, "Iterations"));
                
                testTunable.Set<TunableBasic>("check_for_initiating_sim", "True");
                
                // Level 0 skips the level variant; Level 2 enables it with value 2.
                if (PropGetter.GetValueAsInt32(Compo, "Level") != 0)
                    testTunable.SetVariant<TunableTuple>("level", "enabled")
                        .Set<TunableBasic>("value", PropGetter.GetObject(Compo, "Level"));
                
                testTunable.Set<TunableVariant>("participant", "enabled");
                
                // Passes testTunable so each Value entry can write its situation into the
                // whitelist.
                this.ExportCollectionCompos("AllowedSituations", testTunable);
            }
        }
    }
}
