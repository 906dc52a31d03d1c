/*
 * Defines the trait test component for test condition sets: a participant plus whitelist and
 * blacklist lists of trait references. Export goes through TraitTestExportScript, which adds a
 * "trait" variant tuple to the test tuning. That tuple is handed to each list item's export
 * script, so each item appends its trait references to whitelist_traits or blacklist_traits, and
 * the participant is then written as subject.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using StandardContent.Traits;

namespace StandardContent.TestConditions.Traits;

[AcceptedByElement(typeof(TestConditionSet))]
public class TraitTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
	/// <summary>
	/// A condition set may hold several trait tests.
	/// </summary>
	public override bool AllowMultiple => true;
	public override string GroupLabel => "Traits";
	public override string Label => "Trait Test";

	/// <summary>
	/// The parameter must be a TestConExportParams, whose AutoParticipant is handed to the script;
	/// any other parameter, null included, makes this line throw.
	/// </summary>
	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new TraitTestExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
		schema.Add("Whitelist", ListPlug.Create(typeof(WhitelistValue), typeof(Trait), new ListPlugBuildOptions()
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The Sim will need to have at least one of these traits for the test to pass."),
			ShouldAutoBuild = true
		}));
		schema.Add("Blacklist", ListPlug.Create(typeof(BlacklistValue), typeof(Trait), new ListPlugBuildOptions()
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The test will fail if the Sim has any of these traits."),
			ShouldAutoBuild = true
		}));
	}

	/// <summary>
	/// The parameter must be the test tuple; each item appends its trait references to
	/// whitelist_traits.
	/// </summary>
	public class WhitelistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter) =>
			new RelayExportScript(script =>
		{
			((TunableTuple)parameter).Get<TunableList>("whitelist_traits")
				.AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
		});

		protected override void OnSetup(PropSchema schema)
		{
			// Value starts as an Input reference to a Trait.
			schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
			{
				DefaultType = RefTypes.Input,
				ShouldAutoBuild = true
			});
		}
	}

	/// <summary>
	/// Works like WhitelistValue, but the references go to blacklist_traits.
	/// </summary>
	public class BlacklistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter) =>
			new RelayExportScript(script =>
		{
			((TunableTuple)parameter).Get<TunableList>("blacklist_traits")
				.AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
		});

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
			{
				DefaultType = RefTypes.Input,
				ShouldAutoBuild = true
			});
		}
	}

	protected class TraitTestExportScript : TestConditionExportScript
	{
		protected override TunableTuple GetTestTunable() =>
			Tuning.AddVariant<TunableTuple>("trait");

		/// <summary>
		/// Both lists are exported before the participant, each with the test tuple as the
		/// parameter that the item scripts cast to TunableTuple.
		/// </summary>
		protected override void Run(TunableTuple testTunable)
		{
			PropertyMethods.ExportCollectionCompos(this, "Whitelist", testTunable);
			PropertyMethods.ExportCollectionCompos(this, "Blacklist", testTunable);
			// The participant goes under subject, with the AutoParticipant taken from
			// GetExportScript's parameter.
			ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
		}
	}
}
