/*
 * Defines a sim filter term that matches Sims by career, and optionally by career level and
 * seniority. The schema holds a career reference, a seniority flag, a level whose 0 means any, and
 * the shared inverted flag. On export, the script appends a "career" variant tuple to
 * _filter_terms. It writes only the settings that differ from the defaults, and applies inversion
 * last.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class CareerFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        /// <summary>
        /// Several career filters may sit on one sim filter, and each one exports its own filter
        /// term.
        /// </summary>
        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Career Filter";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Career") {DefaultType = RefTypes.Input, PresetDirs = {"Career"}});
            schema.Add("CareerSeniority", new BooleanPlug("Prefer Sims who have been in the career for the longest", false));
            // A minimum of 0 keeps negative levels out, because 0 is reserved as the "any level"
            // value that export skips.
            schema.Add("CareerLevel", new IntegarPlug
            {
                Label = "Career Level (0 = Any)",
                Minimum = 0,
                DefaultValue = 0,
                Notice = "Note: The game only supports exact career levels, not ranges. There is no way to only allow a specific branch."
            });
            
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }
        
        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Each call appends a new term, so every career filter on the element gets its own
                // tuple.
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("career");
            }

            protected override void Run(TunableTuple testTunable)
            {
                const string
                    careerKey = "career",
                    careerSeniorityKey = "career_seniority",
                    careerLevelKey = "career_user_level",
                    variantKey = "enabled"
                ;

                // Picks the from_explicit_type variant of "career" and then sets the chosen career
                // reference inside it.
                testTunable
                    .SetVariant<TunableTuple>(careerKey, "from_explicit_type")
                    .Set<TunableBasic>(careerKey, Compo.GetObject("Career"))
                ;

                // Seniority is written only when it is off, as "False"; when it is on, nothing is
                // written.
                if (!Compo.GetValueAsBool("CareerSeniority"))
                    testTunable.Set<TunableBasic>(careerSeniorityKey, "False");

                // Level 0 writes nothing. A level of 3, for example, writes career_user_level
                // through its "enabled" variant with the value 3.
                if (Compo.GetValueAsInt32("CareerLevel") != 0)
                    testTunable.SetVariant<TunableBasic>(careerLevelKey, Compo.GetObject("CareerLevel"), variantKey);

                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
