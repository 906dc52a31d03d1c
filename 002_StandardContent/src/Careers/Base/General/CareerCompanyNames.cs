/*
 * Career component that exports the company names a career can show. Its schema holds an
 * auto-built list of Value entries. Each entry is one text field that defaults to "Undefined" and
 * is labelled with its own text. On export it opens the "company" option of "career_location",
 * fetches the "company_names" list, and appends one item per entry in collection order.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers;
using StandardContent.Careers.Base;

namespace StandardContent.Careers.Base.General
{
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerCompanyNames : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Company Names";
        public override string Notice { get; } = "All careers MUST have at least one company to work properly.";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Get is called on the variant just created, so the names land inside the company
            // option and not at the tuning root.
            TunableList element = args.Tun.SetVariant<TunableList>("career_location", "company", null).Get<TunableList>("company_names");
            // With no entries, nothing is appended and company_names stays empty.
            foreach (Component component in CompoFinderUtil.GetComposInCollection(args.Compo, "Values", true))
            {
                element.AddItemFromProperty<TunableBasic>(component.GetObject("Value", true));
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            // ShouldAutoBuild makes list entries take part in the build without being built one by
            // one here.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions() { ShouldAutoBuild = true }));
        }

        public class Value : ListValueComponentPlug
        {
            protected override string GenerateLabel(Component component)
            {
                // Using the text as the label lets the list show company names instead of generic
                // entry titles.
                return component.GetValueAsString("Value", true);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Value", new TextPlug("Value") { DefaultValue = "Undefined" });
            }
        }
    }
}
