/*
 * Marks a trait with the GHOST type, exported through SimpleTraitTypeExportScript with SimData
 * value 5. It also has no AcceptedByElement attribute.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

public class GhostTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Ghost Trait";
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("GHOST", 5);
    }
}
