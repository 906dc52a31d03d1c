/*
 * Marks a trait as a gameplay trait by giving SimpleTraitTypeExportScript the tuning type GAMEPLAY
 * and SimData value 1. The aspiration type's help text points reward traits to this component.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Traits.TraitTypes;

[AcceptedByElement(typeof(Trait))]
public class GameplayTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Gameplay Trait";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component is intended for traits that are given to Sims through gameplay.");
    public override string GroupLabel { get; } = "Trait Types";

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new SimpleTraitTypeExportScript("GAMEPLAY", 1);
    }
}
