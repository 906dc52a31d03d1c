/*
 * Lets a buff run mixer interactions on the Sim at intervals, each row pairing one referenced
 * mixer interaction with two wait-time ranges and a loot list. On build, each row generates its
 * interaction element and copies its ranges and loot onto components of that element. On export,
 * the outer component walks its "Values" rows, and each row appends the referenced interaction's
 * export strings to the "interaction_items" list under the "enabled" variant of "interactions".
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Loot = StandardContent.Actions.Loot.Loot;
using Mixer = StandardContent.Interactions.Mixer;

namespace StandardContent.Buffs.Actions
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffMixerInteractions : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override Constructor.HelpPages.HelpInfo CompoHelp { get; } = Constructor.HelpPages.HelpInfo.CreateComplex("An action will run on the Sim in random intervals. This is mostly commonly used for randomly adding Moodlets. For example, Sims with the Gloomy trait occasionally receive the \"Feeling Sad\" Moodlets.", "TraitOccasionalBuffs", "More Info About Occasional Buffs");

		public override string GroupLabel { get; } = "Actions";
		
		public override string Label { get; } = "Occasional Events";

		/// <summary>
		/// The outer export writes nothing itself; it hands the same tuning to every row in
		/// "Values", and each row's own export does the writing.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script => { PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning); });
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Each list row is a Value component whose referenced element must be a
			// MixerInteraction; auto-build is switched on for the rows.
			schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Mixer.MixerInteraction), new ListPlugBuildOptions { ShouldAutoBuild = true }));
		}

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public override BuildScript GetBuildScript(Component component, object parameter)
			{
				return new NewBuildScript();
			}

			public ExportScript GetExportScript(Component component, object parameter = null)
			{
				return new RelayExportScript(script =>
				{
					// Every row calls this on the same tuning, so each row adds its own
					// interaction's strings to the one shared "interaction_items" list.
					script.Tuning.SetVariant<TunableTuple>("interactions", "enabled").Get<TunableList>("interaction_items").AddRange(script.Compo.GetObject("Value").GetExportStrings());
				});
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Value", typeof(Mixer.MixerInteraction)));
				// MinLockout and MaxLockout become the LowerBound and UpperBound of the generated
				// LockoutTime component; the "Initial" pair below goes to LockoutTimeInitial in
				// the same way.
				schema.Add("MinLockout", new IntegarPlug { Label = "Min Wait Time", DefaultValue = 360, Minimum = 0, Increment = 60 });
				schema.Add("MaxLockout", new IntegarPlug { Label = "Max Wait Time", DefaultValue = 1440, Minimum = 0, Increment = 60 });
				schema.Add("MinLockoutInitial", new IntegarPlug { Label = "Min Wait Time (Initial)", DefaultValue = 240, Minimum = 0, Increment = 60 });
				schema.Add(new PropSchemaItem("MaxLockoutInitial", new IntegarPlug { Label = "Max Wait Time (Initial)", DefaultValue = 480, Minimum = 0, Increment = 60 }));
				// The rows use the plug type of the mixer's own OccasionalEvent loot list, so
				// CloneProp in SetupMixerInteraction can copy this list onto it.
				schema.Add("Loot", ListPlug.Create(typeof(StandardContent.Interactions.Mixer.OccasionalEvent.Value), typeof(Loot)));
			}

			public class NewBuildScript : BuildScript
			{
				protected override void Run()
				{
					// The callback configures the generated interaction element; the loot rows are
					// built after it.
					Compo.GenerateElement("Value", SetupMixerInteraction);
					this.BuildCollectionCompos("Loot");
				}

				private void SetupMixerInteraction(ObjectProp property, Element e)
				{
					// The bounds are copied as they stand at build time, so a changed wait time
					// only reaches the interaction on the next build.
					Component lockOutTime = CompoCreatorUtil.GetUnownedCompo(e, true, CompoPlugReg.Get<Mixer.LockoutTime>());
					lockOutTime.SetGenValue("LowerBound", Compo.GetValueAsObject("MinLockout"));
					lockOutTime.SetGenValue("UpperBound", Compo.GetValueAsObject("MaxLockout"));
					Component lockOutTimeInitial = CompoCreatorUtil.GetUnownedCompo(e, true, CompoPlugReg.Get<Mixer.LockoutTimeInitial>());
					lockOutTimeInitial.SetGenValue("LowerBound", Compo.GetValueAsObject("MinLockoutInitial"));
					lockOutTimeInitial.SetGenValue("UpperBound", Compo.GetValueAsObject("MaxLockoutInitial"));
					// The row's Loot list is cloned into the Loot property of the interaction's
					// OccasionalEvent component.
					Compo.CloneProp("Loot", CompoCreatorUtil.GetUnownedCompo(e, true, CompoPlugReg.Get<Mixer.OccasionalEvent>()), "Loot");
				}
			}
		}
	}
}
