/*
 * Marks a trait with the GENDER_OPTIONS type, exported through SimpleTraitTypeExportScript with
 * SimData value 8. Unlike most types here, it carries no AcceptedByElement attribute.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

public class GenderOptionsTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Gender Options Trait";
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("GENDER_OPTIONS", 8);
    }
}
