/*
 * Marks a trait with the WALKSTYLE type, exported through SimpleTraitTypeExportScript with SimData
 * value 2. Its help text ties it to the walk style picker, and it has no AcceptedByElement
 * attribute.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

public class WalkstyleTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Walk Style";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These traits are selectable from the \"Walk Style\" UI in CAS.");
    public override string GroupLabel { get; } = "Trait Types";
    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("WALKSTYLE", 2);
    }
}
