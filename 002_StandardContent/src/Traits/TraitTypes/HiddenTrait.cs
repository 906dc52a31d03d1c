/*
 * Marks a trait with the HIDDEN type: SimpleTraitTypeExportScript sets trait_type to HIDDEN and
 * writes 4 to SimData, and the component is listed in the Trait Types group.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

[AcceptedByElement(typeof(Trait))]
public class HiddenTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Hidden Trait";
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("HIDDEN", 4);
    }
}
