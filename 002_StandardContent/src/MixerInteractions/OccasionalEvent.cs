using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Tuning.Instances;
using StandardContent.Loot;
namespace StandardContent.MixerInteractions;

/// <summary>
/// Mixer interaction type that plays as a hidden, world-started idle and grants loot. The schema is
/// a "Loot" list, whose Value items each reference a Loot element, plus an optional Animation
/// reference. Building builds each list item, and each item generates its referenced Loot element.
/// Export first lets each item append its loot references to outcome/actions/loot_list. It then
/// writes a fixed set of interaction settings, and finally writes the animation if one is set.
/// </summary>
[AcceptedByElement(typeof(MixerInteraction))]
[AcceptedByElement(typeof(MixerInteraction))]
public class OccasionalEvent : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
{
    public override string GroupLabel { get; } = "Interaction Types";
    public override string Label { get; } = "Occasional Event";

    public BuildScript GetBuildScript(Component component, object parameter)
    {
        return new RelayBuildScript(script =>
        {
            // Builds the Loot collection components through the captured component rather than
            // script.Compo.
            PropertyMethods.BuildCollectionCompos(component, "Loot");
        });
    }
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript();
    }

    protected override void SetupSchema(PropSchema schema)
    {
        // Each list entry is a Value component that holds a reference to a Loot element.
        schema.Add(new ListItemCreator("Loot", typeof(Value), typeof(Loot.Loot)));
        schema.Add(new RefSchemaItemCreator("Animation")
        {
            Label = "Animation",
            DefaultType = RefTypes.AnimationReference,
            PresetDirs = {"Animation"}
        });
    }

    /// <summary>
    /// One entry of the Loot list. It generates its referenced element at build time and appends
    /// that element's export strings at export time.
    /// </summary>
    public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
    {
        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                ElementMethods.GenerateElement(component, "Value");
            });
        }
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new ValueExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Loot.Loot)));
        }
        
        public class ValueExportScript : ExportScript
        {
            protected override void Run()
            {
                // AddRange appends the reference's export strings to loot_list, so each item adds
                // its own entries without replacing the others.
                Tuning.SetVariant<TunableTuple>("outcome", "single").Get<TunableTuple>("actions").Get<TunableList>("loot_list")
                    .AddRange<TunableBasic>(RefExportUtil.GetExportStrings(Compo.GetObjectProp("Value")));
            }
        }
    }
    
    protected class NewExportScript : ExportScript
    {
        protected override void Run()
        {
            // The list items export into this same tuning, which puts their loot into the outcome
            // before the fixed settings are written.
            PropertyMethods.ExportCollectionCompos(Compo, "Loot", Tuning);
            
            // World-started only and never user-directed, with focus left unchanged.
            Tuning.Set<TunableBasic>("allow_from_world", "True");
            Tuning.Set<TunableBasic>("allow_user_directed", "False");
            Tuning.Set<TunableVariant>("basic_focus", "do_not_change_focus");
            
            TunableList interactionCategoryTags = Tuning.Get<TunableList>("interaction_category_tags");
            interactionCategoryTags.Add<TunableEnum>("Interaction_Mixer");
            interactionCategoryTags.Add<TunableEnum>("Interaction_All");

            // No progress bar. As a sub action it carries a base weight of 5 in the IDLES mixer
            // group.
            Tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
            TunableTuple subActionTuple = Tuning.Get<TunableTuple>("sub_action");
            subActionTuple.Set<TunableBasic>("base_weight", "5");
            subActionTuple.Set<TunableEnum>("mixer_group", "IDLES");
            
            // Targets the actor and stays hidden from the player.
            Tuning.Set<TunableEnum>("target_type", "ACTOR");
            Tuning.Set<TunableBasic>("visible", "False");
            
            // Without an animation the method ends here; everything above has already been
            // written.
            var animPropObj = Compo.GetObjectProp("Animation");
            if (animPropObj == null)
                return;
            
            // Enables the animation_ref option in the single outcome's actions and sets its
            // factory to the Animation reference.
            Tuning.SetVariant<TunableTuple>("outcome", "single").Get<TunableTuple>("actions").SetVariant<TunableTuple>("animation_ref", "enabled").Set<TunableBasic>("factory", animPropObj);
        }
    }
}
