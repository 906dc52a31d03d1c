/*
 * Marks a trait as a personality trait with a chosen category and exports it through its own
 * script rather than SimpleTraitTypeExportScript. OnSetup adds a Category option built from
 * Categories that defaults to Emotional (0). The nested script writes tuning first (trait_type
 * PERSONALITY, two tags, a ui_category variant) and then SimData (value 0 plus a two-item tag
 * list), reading Category both times. Both lookup methods must stay in step with Categories,
 * because any value outside 0 to 3 throws ArgumentOutOfRangeException during export.
 */
using System;
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Traits.TraitTypes;

[AcceptedByElement(typeof(Trait))]
public class PersonalityTrait : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Personality Trait";
    
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These traits are selectable in CAS and can be assigned to randomly generated Sims.");

    public override string GroupLabel { get; } = "Trait Types";
    
    /// <summary>
    /// Values are stored as uint and matched literally in the lookup switches below, so renumbering
    /// them breaks export.
    /// </summary>
    public enum Categories : uint
    {
        Emotional = 0,
        Hobby = 1,
        Lifestyle = 2,
        Social = 3
    }

    public ExportScript GetExportScript(Component component, object? parameter = null)
    {
        return new NewExportScript();
    }

    protected override void OnSetup(PropSchema schema)
    {
        schema.Add("Category", OptionPlug.CreateFromEnum("Category", typeof(Categories), 0u));
    }

    // New export script that removes the Legacy variant of the export script.
    protected class NewExportScript : ExportScript
    {
        protected override void Run()
        {
            ExportTuning();
            ExportSimData();
        }

        private void ExportSimData()
        {
            // Writes 0 to the same field that SimpleTraitTypeExportScript fills with its type
            // value.
            SimDataHandler.Write(0xf0, 0L);
            var tags = new List<long>
            {
                0xea,
                GetCategorySimDataTag(),
            };
            // The list always has two entries, a fixed tag and the category tag, so category Hobby
            // (1) gives {0xea, 0x2F2}.
            SimDataHandler.WriteList(0x160, tags, 2);
        }

        private void ExportTuning()
        {
            // Same check as SimpleTraitTypeExportScript: if trait_type is already set, another
            // type component exported first. The error is logged and the value is then
            // overwritten.
            if (Tuning.IsTunableSet("trait_type"))
            {
                ExportManager.Current.LogError(Compo, $"There are multiple trait type components for {Compo.GetParentElement().Label}. Please remove or uncheck ones you don't want to use.");
            }
            
            Tuning.Set<TunableEnum>("trait_type", "PERSONALITY");

            var tags = Tuning.Get<TunableList>("tags");
            // Adds the generic personality tag first and then the category's group tag, so
            // Lifestyle (2) adds TraitGroup_Lifestyle.
            tags.Add<TunableBasic>("TraitPersonality");
            tags.Add<TunableBasic>(GetCategoryTuningTag());

            Tuning.Set<TunableVariant>("ui_category", "ui_trait_category_tag");
        }

        private long GetCategorySimDataTag()
        {
            var value = PropGetter.GetObject(Compo, "Category").Value;
            return value switch
            {
                0U => 0x2F1,
                1U => 0x2F2,
                2U => 0x2F3,
                3U => 0x2F4,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
        
        private string GetCategoryTuningTag()
        {
            var value = PropGetter.GetObject(Compo, "Category").Value;
            return value switch
            {
                0U => "TraitGroup_Emotional",
                1U => "TraitGroup_Hobbies",
                2U => "TraitGroup_Lifestyle",
                3U => "TraitGroup_Social",
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
