/*
 * Buff component that writes one text value into the buff's tuning. Its schema holds a single
 * Value text field. At export a relay script sets the variant "proximity_buff_add_reason" to the
 * "proximity_add_reason" option, using that field's object.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Buffs.SpecialCases
{
    [AcceptedByElement(typeof(Buff), 0)]
    public class ProximityAddReason : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Proximity Add Reason";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                script.Tuning.SetVariant<TunableBasic>("proximity_buff_add_reason", component.GetObject("Value", true), "proximity_add_reason");
            });
        }
        protected override void OnSetup(Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema)
        {
            schema.Add("Value", new Constructor.PropertyNodes.Plugs.TextPlug("Value"));
        }
    }
}
