using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace StandardContent.Traits.Restrictions
{
    /// <summary>
    /// Limits a trait to the chosen species; by default only humans are allowed.
    /// </summary>
    [AcceptedByElement(typeof(Trait))]
    public class SpeciesRestrictions : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Restrictions";
        public override string Label { get; } = "Species Restrictions";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("AllowHuman", new BooleanPlug("Allow Human", true));
            schema.Add("AllowCat", new BooleanPlug("Allow Cat", false));
            schema.Add("AllowDog", new BooleanPlug("Allow Dog", false));
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            List<string> _string = new List<string>();
            List<long> _enum = new List<long>();

            // The string list and the value list grow together; each value is the species'
            // enum value.
            if (args.Compo.GetValueAsBool("AllowHuman")) { _string.Add("HUMAN"); _enum.Add(1); }
            if (args.Compo.GetValueAsBool("AllowCat")) { _string.Add("CAT"); _enum.Add(3); }
            if (args.Compo.GetValueAsBool("AllowDog")) { _string.Add("DOG"); _enum.Add(2); }
            // With no species checked, the export writes nothing instead of an empty list.
            if (!_string.Any()) return;

            TunableList list = args.Tun.Get<TunableList>("species");

            foreach (string entry in _string)
            {
                list.Add<TunableEnum>(entry);
            }

            // Writes at offset 372's field 328 with a capacity of 3, matching the three species
            // options; for example, human plus dog gives the values 1 and 2.
            args.SimDataHandler.WriteList(328, _enum, 3, true);
        }
    }
}
