using System;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class GenderFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Gender";

        protected override void OnSetup(PropSchema schema)
        {
            // The option list is built from the Genders enum, so its values match the cases in
            // GetGenderValue.
            schema.Add("Gender", OptionPlug.CreateFromEnum("Gender", typeof(Genders)));
        }
        
        /// <summary>
        /// Male is 0 and Female is 1; the stored option value is cast back to this enum on export.
        /// </summary>
        public enum Genders : uint
        {
            Male, Female
        }

        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("gender");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Writes the resolved gender string into the term's "gender" field.
                testTunable.Set<TunableBasic>("gender", GetGenderValue("Gender"));
            }

            private string GetGenderValue(string propId)
            {
                // The stored option is cast straight to Genders, so a value that is not a Genders
                // member fails here.
                var value = (Genders) Compo.GetValueAsObject(propId);

                switch (value)
                {
                    case Genders.Male: return "MALE";
                    case Genders.Female: return "FEMALE";

                    // Any value that is not Male or Female stops the export with an exception.
                    default: throw new InvalidOperationException();
                }
            }
        }
    }
}
