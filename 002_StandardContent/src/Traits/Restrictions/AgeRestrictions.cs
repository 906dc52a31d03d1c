/*
 * A trait component with one checkbox per life stage; baby and toddler start cleared, the rest
 * checked. On export each checked stage adds its name to the "ages" tuning list and a matching
 * value to a SimData list. When no box is checked, nothing is written.
 */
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
    [AcceptedByElement(typeof(Trait))]
    public class AgeRestrictions : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Restrictions";
        public override string Label { get; } = "Age Restrictions";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("AllowBaby", new BooleanPlug("Allow Baby", false));
            schema.Add("AllowToddler", new BooleanPlug("Allow Toddler", false));
            schema.Add("AllowChild", new BooleanPlug("Allow Child", true));
            schema.Add("AllowTeen", new BooleanPlug("Allow Teen", true));
            schema.Add("AllowYoungAdult", new BooleanPlug("Allow Young Adult", true));
            schema.Add("AllowAdult", new BooleanPlug("Allow Adult", true));
            schema.Add("AllowElder", new BooleanPlug("Allow Elder", true));
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The two lists grow in the same order, and each value is a distinct power of two from
            // 1 to 64. For example, Child and Elder checked give the names CHILD, ELDER and the
            // values 4, 64.
            List<long> _enum = new List<long>();
            List<string> _string = new List<string>();

            if (args.Compo.GetValueAsBool("AllowBaby")) { _enum.Add(1); _string.Add("BABY"); }
            if (args.Compo.GetValueAsBool("AllowToddler")) { _enum.Add(2); _string.Add("TODDLER"); }
            if (args.Compo.GetValueAsBool("AllowChild")) { _enum.Add(4); _string.Add("CHILD"); }
            if (args.Compo.GetValueAsBool("AllowTeen")) { _enum.Add(8); _string.Add("TEEN"); }
            if (args.Compo.GetValueAsBool("AllowYoungAdult")) { _enum.Add(16); _string.Add("YOUNGADULT"); }
            if (args.Compo.GetValueAsBool("AllowAdult")) { _enum.Add(32); _string.Add("ADULT"); }
            if (args.Compo.GetValueAsBool("AllowElder")) { _enum.Add(64); _string.Add("ELDER"); }

            // Returning here leaves both the "ages" tuning list and the SimData field unwritten
            // when every stage is cleared.
            if (!_string.Any()) return;

            TunableList list = args.Tun.Get<TunableList>("ages");

            foreach (string entry in _string)
            {
                list.Add<TunableEnum>(entry);
            }

            // Writes the values collected above, in the same order as the tuning names.
            args.SimDataHandler.WriteList(256, _enum, 7, true);
        }
    }
}
