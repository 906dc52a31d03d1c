/*
 * A component with male and female checkboxes, both checked by default. On export each checked
 * gender adds its name to the "genders" tuning list and its value to a SimData list. When both are
 * cleared, nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;

namespace StandardContent.Traits.Restrictions
{
    public class GenderRestrictions : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Restrictions";
        public override string Label { get; } = "Gender Restrictions";


        public void OnExport(ExportScriptParams args, object parameter)
        {
            List<long> _enum = new List<long>();
            List<string> _string = new List<string>();

            // Names and values are appended in step. For example, female alone gives ["FEMALE"]
            // and [8192].
            if (args.Compo.GetValueAsBool("AllowMale")) { _string.Add("MALE"); _enum.Add(4096); }
            if (args.Compo.GetValueAsBool("AllowFemale")) { _string.Add("FEMALE"); _enum.Add(8192); }
            if (!_string.Any()) return;

            TunableList list = args.Tun.Get<TunableList>("genders");

            foreach (string entry in _string)
            {
                list.Add<TunableEnum>(entry);
            }

            // Writes the gender values in the same order as the tuning names.
            args.SimDataHandler.WriteList(312, _enum, 2, true);
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("AllowMale", new BooleanPlug("Allow Male", true));
            schema.Add("AllowFemale", new BooleanPlug("Allow Female", true));
        }
    }
}
