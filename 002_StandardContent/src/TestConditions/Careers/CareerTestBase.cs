using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Careers.Base;
using Constructor.HelpPages;
using Constructor.Organizer.Filters;
using StandardContent.Shared;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.TestConditions.Careers
{
    /// <summary>
    /// Shared schema for career tests. Subclass items come first, then the Participant item.
    /// </summary>
    public abstract class CareerTestBase : StandardCompoPlug
    {
        protected override void OnSetup(PropSchema schema)
        {
            // Runs before the Participant item is added, so career-specific settings appear above
            // it. The "Participant" key is what the export base reads.
            SetupCareerSchema(schema);
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant"));
        }

        /// <summary>
        /// Implementers should put Career reference and any other career test components here.
        /// </summary>
        /// <param name="schema"></param>
        protected abstract void SetupCareerSchema(PropSchema schema);
    }
}
