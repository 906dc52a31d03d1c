/*
 * Marks a trait with the PHASE type, exported through SimpleTraitTypeExportScript with SimData
 * value 10. Its help text notes that the type only affects UI display. Like the gender options and
 * ghost types, it has no AcceptedByElement attribute.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

public class PhaseTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Phase Trait";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component is intended for temporary traits, like the childhood phases from the Parenthood Game Pack. However, adding this component only changes how the trait is displayed in the UI.");
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("PHASE", 10);
    }
}
