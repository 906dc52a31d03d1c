/*
 * Plays a screen slam when an objective set completes. Its single property references a ScreenSlam
 * element. The export script enables the screen_slam variant and sets its enabled branch to the
 * reference form holding that value.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.ScreenSlams;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    public class ObjectiveSetScreenSlam : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Screen Slam on Completion";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(ScreenSlam)) { ShouldAutoBuild = true });
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // The value is written through the reference form of the enabled branch rather
                // than set directly as a plain value.
                Tuning.Set<TunableVariant>(
                    tunableName: "screen_slam",
                    value: "enabled"
                    )
                    .SetVariant<TunableBasic>("enabled", PropGetter.GetObject(Compo, "Value"), "reference");
            }
        }
    }
}
