/*
 * Shows the Sim's current level in a chosen career as the situation job's tooltip. OnExport writes
 * a fixed tooltip key into tooltip_name. It then adds two text tokens: a participant token, and a
 * career-data token set to current_level_name for the career referenced in OnSetup. Finally it
 * turns on the user-facing headline display override.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.HelpPages;
using StandardContent.Careers.Base;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.Situations.Jobs.SpecialCases
{
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SituationJobCareerTooltip : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Special Cases";

        public override string Label { get; } = "Show Career Level as Tooltip";

        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // This is a fixed value, not text from the component; the tokens built below are
            // attached alongside it in tooltip_name_text_tokens.
            args.Tun.Set<TunableBasic>("tooltip_name", $"0xA5A034C1");
            
            TunableList tokens = args.Tun.Get<TunableTuple>("tooltip_name_text_tokens").Get<TunableList>("tokens");
            tokens.Add<TunableVariant>("participant_type");
            // Add on the token list returns the new variant. Its nested career_data tuple receives
            // both the level selector and the career reference.
            TunableTuple career_data = tokens.Add<TunableVariant>("career_data").Get<TunableTuple>("career_data");
            career_data.Set<TunableVariant>("career_data", "current_level_name");

            career_data.Set<TunableBasic>("career_type", PropGetter.GetObject(args.Compo, "Career"));

            args.Tun.Set<TunableBasic>("user_facing_sim_headline_display_override", "True");
        }
        
        protected override void OnSetup(PropSchema schema)
        {
            // ExistingElementsOnly limits the reference to careers that are already defined, so
            // none can be created from this component.
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                DefaultType = RefTypes.Existing,
                Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly
            });
        }
    }

}
