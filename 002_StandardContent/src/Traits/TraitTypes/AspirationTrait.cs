/*
 * Marks a trait as an aspiration trait, and its export script sets trait_type to ASPIRATION and
 * writes 6 to SimData via SimpleTraitTypeExportScript. Per its help text, it differs from the
 * gameplay type only in how the UI displays it.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

[AcceptedByElement(typeof(Trait))]
public class AspirationTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Aspiration CAS Trait";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component is intended for traits that are added when selecting an aspiration in CAS. Reward traits should use the \"Gameplay Trait\" component. Note: The only difference between the two types is how they're displayed in the UI. They still behave exactly the same and support the same features.");
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("ASPIRATION", 6);
    }
}
