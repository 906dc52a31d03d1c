/*
 * Builds a buff test inside a test condition set. The schema holds a participant selector and two
 * auto-built lists of Buff references, a whitelist and a blacklist. On export,
 * BuffTestExportScript adds a "buff" variant to the set's tuning. It then exports each list's
 * items into that tuple, and each item script appends its buff's export strings to the matching
 * list. Last it writes the participant as "subject".
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Buffs;

[AcceptedByElement(typeof(TestConditionSet))]
public class BuffTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override bool AllowMultiple => true;
	public override string GroupLabel => "Buffs";
	public override string Label => "Buff Test";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new BuffTestExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
		schema.Add("Whitelist", ListPlug.Create(typeof(WhitelistValue), typeof(Buff), new ListPlugBuildOptions()
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The Sim will need to have at least one of these buffs for the test to pass."),
			ShouldAutoBuild = true
		}));
		schema.Add("Blacklist", ListPlug.Create(typeof(BlacklistValue), typeof(Buff), new ListPlugBuildOptions()
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The test will fail if the Sim has any of these buffs."),
			ShouldAutoBuild = true
		}));
	}

	public class WhitelistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
	{
		/// <summary>
		/// The parameter is the test's TunableTuple, the one Run passes to the collection export.
		/// Whitelist entries go into the "enabled" variant of "whitelist".
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter) =>
			new RelayExportScript(script =>
		{
			((TunableTuple)parameter).SetVariant<TunableList>("whitelist", "enabled")
				.AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
		});

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Value", typeof(Buff))
			{
				DefaultType = Constructor.PropertyNodes.Plugs.References.RefTypes.Input,
				ShouldAutoBuild = true
			});
		}
	}

	protected class BlacklistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
	{
		/// <summary>
		/// Blacklist entries are appended to the tuple's existing "blacklist" list through Get,
		/// with no variant to select.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter) =>
			new RelayExportScript(script =>
		{
			((TunableTuple)parameter).Get<TunableList>("blacklist")
				.AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
		});

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Value", typeof(Buff))
			{
				DefaultType = Constructor.PropertyNodes.Plugs.References.RefTypes.Input,
				ShouldAutoBuild = true
			});
		}
	}

	protected class BuffTestExportScript : TestConditionExportScript
	{
		/// <summary>
		/// Each buff test adds one "buff" variant to the condition set's tuning; Run then fills it.
		/// </summary>
		protected override TunableTuple GetTestTunable() =>
			Tuning.AddVariant<TunableTuple>("buff");

		protected override void Run(TunableTuple testTunable)
		{
			// testTunable is passed along so that each list item's export script gets it as its
			// parameter; the whitelist is exported before the blacklist, then the participant.
			PropertyMethods.ExportCollectionCompos(this, "Whitelist", testTunable);
			PropertyMethods.ExportCollectionCompos(this, "Blacklist", testTunable);
			ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
		}
	}
}
