/*
 * Defines a sim filter term that matches Sims by skill level within a range. The schema holds a
 * skill reference, a minimum level that defaults to 0, a maximum level that defaults to 10, and
 * the shared inverted flag. On export, the filter appends a "skill" tuple to _filter_terms and
 * always sets the skill. The bounds are written only when they differ from their defaults, and
 * inversion comes last.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class SkillFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Skill Filter";

        protected override void OnSetup(PropSchema schema)
        {
            // The skill is picked from elements in the Skill preset folder.
            schema.Add(new RefSchemaItemCreator("Skill") { DefaultType = RefTypes.Input, PresetDirs = { "Skill" } });
            // 0 is the default and is omitted on export. A value of 4, for example, writes
            // min_value=4.
            schema.Add("MinLevel", new IntegarPlug
            {
                Label = "Min Level",
                Minimum = 0,
                DefaultValue = 0
            });
            // 10 is the default, and export compares against it to decide whether to write
            // max_value.
            schema.Add("MaxLevel", new IntegarPlug
            {
                Label = "Max Level",
                Minimum = 0,
                DefaultValue = 10
            });

            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }

        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("skill");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The skill reference is written unconditionally; min and max are optional.
                testTunable.Set<TunableBasic>("skill", Compo.GetObject("Skill"));

                // A minimum of 0 writes nothing, so the term keeps its own default lower bound.
                if (Compo.GetValueAsInt32("MinLevel") != 0)
                    testTunable.Set<TunableBasic>("min_value", Compo.GetObject("MinLevel"));

                // Written under "max_value" only when the value differs from 10. For example, 7
                // writes max_value=7.
                if (Compo.GetValueAsInt32("MaxLevel") != 10)
                    testTunable.Set<TunableBasic>("max_value", Compo.GetObject("MaxLevel"));
                
                // The inverted setting is applied after the range fields have been written.
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
