/*
 * Defines an objective type that counts work attendance. The editor schema collects an iteration
 * count and an active/inactive choice, and the nested export script turns them into objective
 * tuning. GetExportScript hands out a fresh NewExportScript. Its GetTestTunable selects the
 * at_work test, and its Run writes the iterations completion type and, depending on the chosen
 * option, an active_work_restriction on the test tuple. The option's stored value is cast straight
 * back to ActiveOnlyOptions, the same enum the option list is built from.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class AtWorkObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region IExportableTuningCompo methods

        /// <summary>
        /// Ignores both arguments and creates a new script on every call, so no script instance is
        /// shared between components.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        #endregion

        #region CompoPlug overrides

        protected override void SetupSchema(PropSchema schema)
        {
            // Keep the iterations property
            schema.Add("Iterations", new IntegarPlug
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });
            // Add an enum for active only or inactive only selection
            schema.Add("ActiveOnly", OptionPlug.CreateFromEnum("Active? (Get to Work)", typeof(ActiveOnlyOptions)));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will iterate when the Sim attends work. You can optionally have it only include active or inactive days.");

        #endregion

        #region Enums

        /// <summary>
        /// Backs the ActiveOnly option. Declaration order gives Any = 0, ActiveOnly = 1 and
        /// InactiveOnly = 2, and Run relies on these numbers when it casts the stored option value
        /// back to this enum.
        /// </summary>
        protected enum ActiveOnlyOptions : uint
        {
            Any,
            ActiveOnly,
            InactiveOnly,
        }

        #endregion

        #region Overrides

        public override string Label { get; } = "At Work Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Build scripts

        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
                Compo.BuildCollectionCompos(this, "Values");
            }
        }

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Selects the at_work variant of objective_test and returns its tuple, the kind of
                // tuple TuneActiveOnly and TuneInactiveOnly write the restriction into.
                return Tuning.SetVariant<TunableTuple>("objective_test", "at_work");
            }

            /// <summary>
            /// Iterations is passed as the stored property object rather than a converted number;
            /// the schema declares it with a minimum of 1.
            /// </summary>
            protected override void Run(TunableTuple testTunable)
            {
                // Calculate overall objective parameters
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set("iterations_required_to_pass", Compo.GetObjectProp("Iterations", true));

                // Let's go through the options
                switch ((ActiveOnlyOptions)Compo.GetObjectProp("ActiveOnly", true).Value)
                {
                    // Any has no case, so with the default option no active_work_restriction is
                    // written at all.
                    case ActiveOnlyOptions.ActiveOnly:
                        // Active Only
                        TuneActiveOnly(testTunable);
                        break;
                    case ActiveOnlyOptions.InactiveOnly:
                        // Inactive Only
                        TuneInactiveOnly(testTunable);
                        break;
                }
            }

            private void TuneActiveOnly(TunableTuple testTunable)
            {
                // Enables the restriction with a null value and a final true argument, unlike the
                // inactive branch, which passes "False" as the value.
                testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", null, true);
            }

            private void TuneInactiveOnly(TunableTuple testTunable)
            {
                testTunable.SetVariant<TunableBasic>("active_work_restriction", "enabled", "False");
            }
        }

        #endregion
    }
}
