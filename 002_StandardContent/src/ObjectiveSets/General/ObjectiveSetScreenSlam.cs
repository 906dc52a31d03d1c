/*
 * Defines the optional components an objective set element can carry, each turning the user's
 * properties into aspiration tuning. Each plug declares its properties in SetupSchema, may return
 * a build script that runs when the element is built, and returns an export script that writes
 * into the tuning of the owning element. The objectives and loot components are collections: the
 * parent builds and exports each child Value component, and every child appends its own reference
 * to one shared tuning list. The objectives and child-aspiration components also write into the
 * SimData handler that the owning element passes to its components during export.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Diagnostics;
using StandardContent.Utilities;
using Constructor.Utilities;
using Constructor.NodeBases;
using static Constructor.Scripts.StandardMethods.PropertyMethods;
using static Constructor.Scripts.StandardMethods.PropertyValueMethods;
using static Constructor.Scripts.StandardMethods.ElementMethods;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Elements;
using Constructor.Tuning;
using Constructor.HelpPages;
using StandardContent.ObjectiveSets.SpecialCases;
using StandardContent.ScreenSlams;
using Constructor.Scripts.StandardExportScripts;

namespace StandardContent.ObjectiveSets.General
{
    [AcceptedByElement(typeof (ObjectiveSet))]
    public class ObjectiveSetScreenSlam : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        /// <summary>
        /// The build script runs element generation for the Value reference, so the referenced
        /// screen slam is handled during the element's build.
        /// </summary>
        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(
                script =>
                {
                    GenerateElement(component, "Value");
                });
        }

        /// <summary>
        /// The parameter is ignored. Each call returns a fresh script object, whose Run reads the
        /// component through Compo.
        /// </summary>
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Selects the "enabled" branch of the screen_slam variant, then sets that branch's
                // "reference" variant to the Value reference.
                Tuning.Set<TunableVariant>("screen_slam", "enabled").SetVariant<TunableBasic>("enabled", Compo.GetObjectProp("Value"), "reference");
            }
        }

        public override string Label => "Screen Slam on Completion";

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(ScreenSlam)));
        }
    }

    [AcceptedByElement(typeof (ObjectiveSet))]
    public class CompleteSubset : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// Only NumberRequired is read. It decides between two shapes of the same
        /// objective_completion_type entry.
        /// </summary>
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new RelayExportScript(
                script =>
                {
                    var required = script.Compo.GetInt32Value("NumberRequired");
                    // With a count of 1, only the complete_subset variant name is written, with no
                    // number_required. With 3, a complete_subset tuple is written holding
                    // number_required "3".
                    if (required == 1) script.Tuning.Set<TunableVariant>("objective_completion_type", "complete_subset");
                    else script.Tuning.SetVariant<TunableTuple>("objective_completion_type", "complete_subset").Set<TunableBasic>("number_required", required.ToString());
                });
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The minimum of 1 keeps the count positive, and the default of 1 matches the shorter
            // branch in the export.
            schema.Add("NumberRequired", new IntegarPlug { Label = "Number Required", DefaultValue = 1, Minimum = 1 });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component exists, the Sim will only be required to complete the specified number of objectives, rather than all of them.");
        public override string Label => "Only Some Required";
    }

    public class ObjectiveSetLoot : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        /// <summary>
        /// One entry in the loot list. The parent creates a child like this for each item and
        /// exports them in turn.
        /// </summary>
        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(
                    script =>
                    {
                        GenerateElement(component, "Value");
                    });
            }

            public ExportScript GetExportScript(Component component, object? parameter = null)
            {
                return new RelayExportScript(
                    script =>
                    {
                        // RefExportUtil turns the reference into export strings, which are
                        // appended to on_complete_loot_actions. Several children therefore add to
                        // one list instead of replacing it.
                        script.Tuning.Get<TunableList>("on_complete_loot_actions").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(component.GetObjectProp("Value")));
                    });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot.Loot)));
            }
        }

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(
                script =>
                {
                    // Building the parent only starts the build of each child in Values. The real
                    // work happens in Value.GetBuildScript.
                    component.BuildCollectionCompos("Values");
                });
        }

        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new RelayExportScript(
                script =>
                {
                    // Each child's export script runs against the same tuning object, which fills
                    // the shared on_complete_loot_actions list.
                    component.ExportCollectionCompos("Values", script.Tuning);
                });
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Entries are Value components that point to Loot elements, and the list has no limit.
            schema.Add(new ListItemCreator("Values", typeof(Value), typeof(Loot.Loot)));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loot actions will run on a Sim after they complete the objective.");
        public override string Label => "Loot on Completion";
    }

    [AcceptedByElement(typeof (ObjectiveSet))]
    public class ObjectiveSetObjectives : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            /// <summary>
            /// The handler is created once per plug and provides this entry's schema item, label
            /// and build script, so all three work on the same reference property.
            /// </summary>
            public ObjectiveRefHandler RefHandler { get; } = new();

            protected override string GenerateLabel(Component component)
            {
                return RefHandler.GenerateLabel(component);
            }

            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(
                    script => RefHandler.HelpBuildScript(script));
            }

            public ExportScript GetExportScript(Component component, object? parameter = null)
            {
                return new RelayExportScript(
                    script =>
                    {
                        // Adds this entry's reference to the shared objectives list, in the same
                        // way as the loot entries.
                        script.Tuning.Get<TunableList>("objectives").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(component.GetObjectProp("Value")));
                    });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(RefHandler.GetSchemaItem());
            }
        }

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(
                script =>
                {
                    component.BuildCollectionCompos("Values");
                });
        }

        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new RelayExportScript(
                script =>
                {
                    // Unlike the loot list, the SimData handler is passed on to the children as
                    // well.
                    component.ExportCollectionCompos("Values", script.Tuning, script.SimDataHandler);
                    // After the children export, the component's references are written as a list
                    // into SimData. The 4 matches the Limit set in SetupSchema.
                    script.SimDataHandler.WriteReferenceList(128, script.Compo, 4);
                });
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The plug for each entry is looked up in the registry instead of being passed as a
            // type.
            schema.Add(new ListItemCreator("Values")
            {
                Plug = CompoPlugReg.Get(typeof (Value)),
                Limit = 4
            });
        }

        public override string Label => "Objectives";
    }

    [AcceptedByElement(typeof (ObjectiveSet))]
    public class ObjectiveSetReward : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        /// <summary>
        /// IncludeRewardTrait is set on the handler, so its schema item and build help use that
        /// option for this reference.
        /// </summary>
        public RewardRefHandler RefHandler { get; } = new() { IncludeRewardTrait = true };

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(
                script => RefHandler.HelpBuildScript(script)
            );
        }

        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }
        
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Writes the chosen reward reference directly as the basic "reward" entry, with no
                // variant around it.
                Tuning.Set<TunableBasic>("reward", Compo.GetObjectProp("Value"));
            }
        }

        public override string Label => "Reward on Completion";

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(RefHandler.GetSchemaItem());
        }
    }
    
    [AcceptedByElement(typeof (ObjectiveSet))]
    public class IsChildAspiration : StandardCompoPlug, IExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new RelayExportScript(
                script =>
                {
                    // Marks the aspiration as a child aspiration in the tuning and writes the
                    // matching flag into SimData, so both outputs agree.
                    script.Tuning.Set<TunableBasic>("is_child_aspiration", "True");
                    script.SimDataHandler.Write(104, true);
                });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("When creating a child aspiration, all objective sets should have this component.");
        public override string Label => "Is Child Aspiration";
    }
}
