/*
 * Keeps a career's list of career event references and writes them to tuning. OnSetup declares the
 * "Values" list of Value entries, OnBuild hands each entry to the shared RefHandler, and OnExport
 * marks the career active and exports the list as reference strings.
 */
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Careers.Events;
using StandardContent.Shared.Utilities;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;

namespace StandardContent.Careers.Base.General {
	[AcceptedByElement(typeof(Career), 0)]
	public class CareerEvents : StandardCompoPlug, IExportableTuningCompo {
		/// <summary>
		/// One static handler is shared by every CareerEvents and Value instance, so schema setup
		/// and build use the same reference logic.
		/// </summary>
		public static CareerEventRefHandler RefHandler { get; } =
			new CareerEventRefHandler();

		public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

		public override string GroupLabel { get; } = "Active Career";

		public override string Label { get; } = "Career Events";

		protected override void OnBuild(Component compo, object parameter) {
			foreach (Component childCompo in compo.GetComposInCollection("Values", true)) {
				RefHandler.OnBuild(childCompo);
			}
		}

		public void OnExport(ExportScriptParams args, object parameter) {
			// Set unconditionally, so an export with an empty "Values" list still marks the career
			// active.
			args.Tun.Set<TunableBasic>("is_active", "True");
			args.Tun.ListReferenceExportStrings("career_events",
				args.Compo.GetCollection("Values", true));
		}

		protected override void OnSetup(PropSchema schema) {
			schema.Add("Values",
				ListPlug.Create(typeof(Value), typeof(CareerEvent)));
		}

		public class Value : ListValueComponentPlug {
			protected override void OnSetup(PropSchema schema) {
				schema.Add(RefHandler.OnSetupSchema());
			}

			/// <summary>
			/// Reads the "Value" object from the property's parent component and reports whether
			/// its reference type is New.
			/// </summary>
			bool IsNewEvent(Property prop) {
				return prop.GetParentCompo().GetObject("Value", true).IsRefType(RefTypes.New);
			}
		}
	}
}
