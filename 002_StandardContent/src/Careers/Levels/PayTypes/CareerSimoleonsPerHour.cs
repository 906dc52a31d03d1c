/*
 * Sets a career level's pay as a flat hourly rate. At export, a Value above zero selects the
 * simoleons_per_hour pay type, writes the rate into SimData, and appends three fixed trait bonus
 * entries. A Value of zero, the default, selects the none pay type and writes nothing else.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Levels.PayTypes
{
    [AcceptedByElement(typeof(CareerLevel))]
    public class CareerSimoleonsPerHour : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Pay Types (Only One Allowed)";

        public override string Label { get; } = "Simoleons Per Hour";

        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new RelayExportScript(script =>
            {
                int value = PropGetter.GetValueAsInt32(script.Compo, "Value");

                if (value <= 0)
                {
                    script.Tuning.Set<TunableVariant>("pay_type", "none");
                }
                else
                {
                    script.Tuning.Set<TunableVariant>("pay_type", "simoleons_per_hour").Set<TunableBasic>("simoleons_per_hour", value.ToString());
                    // SimData gets the rate only in the paid branch, so a zero Value leaves
                    // position 384 untouched.
                    script.SimDataHandler.Write(384, value);
                }

                // The same test is repeated so the trait bonus list is filled only when a rate was
                // set.
                if (PropGetter.GetValueAsInt32(script.Compo, "Value") <= 0) return;
                var simoleanTraitBonus = script.Tuning.Get<TunableList>("simolean_trait_bonus");

                // Each of the three entries pairs a fixed bonus amount with a trait ID, kept as
                // given. They are appended on every export that sets a rate.
                var tuple1 = (TunableTuple)simoleanTraitBonus.Add<TunableTuple>();
                tuple1.Set<TunableBasic>("bonus", "10");
                tuple1.Set<TunableBasic>("trait", "27082");

                var tuple2 = (TunableTuple)simoleanTraitBonus.Add<TunableTuple>();
                tuple2.Set<TunableBasic>("bonus", "100");
                tuple2.Set<TunableBasic>("trait", "196731");

                var tuple3 = (TunableTuple)simoleanTraitBonus.Add<TunableTuple>();
                tuple3.Set<TunableBasic>("bonus", "40");
                tuple3.Set<TunableBasic>("trait", "234944");

            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new IntegarPlug
            {
                DefaultValue = 0,
                Minimum = 0,
                Label = "Value"
            });
        }

    }
}
