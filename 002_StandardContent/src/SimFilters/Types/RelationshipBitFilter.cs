/*
 * Adds a "relationship_bit" term to a Sim filter, built from a whitelist, a blacklist and the
 * shared inverted flag. Each list item is a component of a small nested plug holding one
 * relationship-bit reference. On export, the term tuple is created first and then passed to each
 * list item's export script. Each item script appends its reference strings to the "white_list" or
 * "black_list" field of that tuple.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class RelationshipBitFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Relationship Bit";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			// Each whitelist entry is a WhitelistValue component. Its export script decides which
			// tuning field the entry goes to.
			schema.Add(new ListItemCreator("Whitelist")
			{
				PresetDirectories = { "RelBit" },
				Plugs = new CompoPlug[] { CompoPlugReg.Get<WhitelistValue>() },
				Label = "Whitelist"
			});

			schema.Add(new ListItemCreator("Blacklist")
			{
				PresetDirectories = { "RelBit" },
				Plugs = new CompoPlug[] { CompoPlugReg.Get<BlacklistValue>() },
				Label = "Blacklist"
			});
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("relationship_bit");
			}

			/// <summary>
			/// The inverted flag is written first. The blacklist is then exported before the
			/// whitelist, which sets the order of these writes in the tuple.
			/// </summary>
			protected override void Run(TunableTuple testTunable)
			{
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);

				// testTunable is passed as the parameter here. The item export scripts cast their
				// parameter to TunableTuple, so they expect to receive this tuple.
				PropertyMethods.ExportCollectionCompos(Compo, "Blacklist", Tuning, null, testTunable);
				PropertyMethods.ExportCollectionCompos(Compo, "Whitelist", Tuning, null, testTunable);
			}
		}

		/// <summary>
		/// A single blacklist entry. Its export adds the referenced bit's export strings to the
		/// term's "black_list" list.
		/// </summary>
		protected class BlacklistValue : ListValueComponentPlug, IExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter)
			{
				// The cast throws InvalidCastException if the parameter is not a TunableTuple.
				// AddRange adds every string that GetExportStrings returns for the reference.
				return new RelayExportScript(script =>
				{
					((TunableTuple)parameter).Get<TunableList>("black_list")
						.AddRange<TunableBasic>(RefExportUtil.GetExportStrings
							(PropertyMethods.GetObjectProp(component, "Value", true)));
				});
			}

			protected override void SetupSchema(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Value")
				{
					DefaultType = RefTypes.Build | RefTypes.InPackage,
					PresetDirs = { "RelBit" }
				});
			}
		}

		/// <summary>
		/// Identical to BlacklistValue except that it targets "white_list". Changes to one usually
		/// need the same change in the other.
		/// </summary>
		protected class WhitelistValue : ListValueComponentPlug, IExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript(script =>
				{
					((TunableTuple)parameter).Get<TunableList>("white_list")
						.AddRange<TunableBasic>(RefExportUtil.GetExportStrings
							(PropertyMethods.GetObjectProp(component, "Value", true)));
				});
			}

			protected override void SetupSchema(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Value")
				{
					DefaultType = RefTypes.Build | RefTypes.InPackage,
					PresetDirs = { "RelBit" }
				});
			}
		}
	}
}
