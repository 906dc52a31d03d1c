/*
 * Builds the editor field for a participant and writes the chosen value into exported tuning,
 * either as a single enum tunable or appended to a list. The propertyId given to
 * CreateParticipantSchemaItem must match the one given to the export helpers, since both default
 * to "Participant" and look the value up by that id.
 */
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.HelpPages;

namespace StandardContent.Shared
{
    public static class ParticipantUtil
    {
        public static PropSchemaItem CreateParticipantSchemaItem(
            string defaultValue = null, 
            string propertyId = "Participant", 
            string label = "Participant",
            string helpText = "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions).")
        {
            return new PropSchemaItem(propertyId, new StringPlug(label, "Participant")
            {
                DefaultValue = defaultValue,
                HelpInfo = HelpInfo.CreateComplex(helpText, "ParticipantsHelp", "More About Participants"),
            });
        }

        public static void HandleParticipantPropExport(
            IScriptParams script, 
            TuningPart tuningPart,
            string tunableName, 
            string propertyId = "Participant", 
            string defaultValue = null)
        {
            // A stored value wins over defaultValue. If there is neither, participant is null and
            // is still passed to Set.
            var participant = script.Compo.GetValueAsString(propertyId) ?? defaultValue;

            tuningPart.Set<TunableEnum>(tunableName, participant);
        }

        public static void HandleParticipantPropertyExportAsList(
            ExportScript script, 
            TuningPart tuningPart, 
            string tunableName, 
            string propertyId = "Participant", 
            string defaultValue = null)
        {
            var participant = script.Compo.GetValueAsString(propertyId) ?? defaultValue;
            // Null or empty values add nothing, so the list holds only participants that were
            // actually chosen.
            if (!string.IsNullOrEmpty(participant))
                tuningPart.Get<TunableList>(tunableName).Add<TunableEnum>(participant);
        }
    }
}
