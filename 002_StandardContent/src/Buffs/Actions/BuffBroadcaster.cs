/*
 * Lets a buff broadcast onto nearby Sims by holding a list of Broadcaster references. OnSetup
 * declares an auto-building "Values" list of Value entries. Building a Value generates its
 * broadcaster element and attaches a circle constraint and a pulse frequency component to it. On
 * export, the buff's tuning switches its broadcaster variant to enabled and collects every
 * referenced broadcaster into broadcaster_types.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Broadcasters;
using StandardContent.Broadcasters.General;
using Element = Constructor.Elements.Element;

namespace StandardContent.Buffs.Actions
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffBroadcaster : StandardCompoPlug, IExportableTuningCompo
	{
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(
				"Values",
				ListPlug.Create(
					typeof(Value),
					typeof(Broadcaster),
					new ListPlugBuildOptions {ShouldAutoBuild = true}));
		}

		public void OnExport(ExportScriptParams args,
			object parameter)
		{
			// SetVariant picks the enabled branch before the list is fetched, so broadcaster_types
			// lives under that branch. A buff with an empty Values list still exports the variant
			// as enabled, with no entries.
			var list = args.Tun.SetVariant<TunableTuple>("broadcaster", "enabled").Get<TunableList>("broadcaster_types");

			foreach (var broadcasterCompo in CompoFinderUtil.GetComposInCollection(args.Compo, "Values", true))
			{
				// One reference can yield several export strings, and each becomes its own tuple
				// whose item field holds the string.
				foreach (var broadcasterExportString in RefPlug.GetExportStrings(
					         PropGetter.GetObject(broadcasterCompo,
						         "Value")))
				{
					list.Add<TunableTuple>()
					    .Set<TunableBasic>("item", broadcasterExportString);
				}
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			@"This will broadcast a buff or loot onto other Sims in the proximity. For example, other Sims could get Tense around your Sim using a broadcaster.",
			"TraitBroadcasters",
			"More Info About Broadcasters");

		public override string GroupLabel { get; } = "Actions";

		public override string Label { get; } = "Broadcasters";

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// Generates the referenced broadcaster as a new element and gives it a circle
			/// constraint and a pulse frequency, so a freshly generated broadcaster has both
			/// components from the start.
			/// </summary>
			public override BuildScript GetBuildScript(
				Component component,
				object parameter)
			{
				return new RelayBuildScript(
					script =>
					{
						ElementMethods.GenerateElement(
							component,
							"Value",
							(prop,
								element) =>
							{
								CompoCreatorUtil.GetUnownedCompo(element, true,
									CompoPlugReg.Get<BroadcasterCircleConstraint>());
								CompoCreatorUtil.GetUnownedCompo(element, true,
									CompoPlugReg.Get<PulseFrequency>());
							});
					});
			}

			public ExportScript GetExportScript(
				Component component,
				object parameter)
			{
				// This legacy path appends the export strings as plain basic entries straight into
				// broadcaster_types, unlike OnExport above, which wraps each string in a tuple
				// with an item field.
				return new RelayExportScript(
					script =>
					{
						script.Tuning.SetVariant<TunableTuple>("broadcaster", "enabled")
						      .Get<TunableList>("broadcaster_types")
						      .AddRange<TunableBasic>(
							      RefPlug.GetExportStrings(
								      PropGetter.GetObject(component, "Value")));
					});
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(
					new RefSchemaItemCreator(
						"Value",
						typeof(Broadcaster)));
			}

		}
	}
}
