using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Careers.Base;
using Constructor.HelpPages;
using StandardContent.Shared;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.TestConditions.Careers
{
    public abstract partial class CareerTestBase : StandardCompoPlug
    {
        /// <summary>
        /// Implementers should put Career reference and any other career test components here.
        /// </summary>
        /// <param name="schema"></param>
        protected abstract void SetupCareerSchema(PropSchema schema);
    }
}
