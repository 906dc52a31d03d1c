/*
 * Gives Sims with a buff extra social interactions, with one row per interaction. The build first
 * checks the LearnAncestorTrait flag and, when a personality trait is found above the buff,
 * generates a loot element that makes the Sim know that trait; only after that are the rows built.
 * Each row sets the interaction's pie-menu icon from the buff's BuffInfo, generates a test
 * condition set that whitelists the buff, and, when the trait loot exists, adds it to the
 * interaction template's Loot. On export, one "actor_mixers" entry with a fixed key is added, and
 * its "value" list is passed to every row, which appends its interaction's export strings to it.
 */
using Constructor.Components.Templates;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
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
using BuffInfo = StandardContent.Buffs.General.BuffInfo;
using BuffTest = StandardContent.TestConditions.Buffs.BuffTest;
using KnowTraitAction = StandardContent.Actions.Loot.Traits.KnowTraitAction;
using StandardContent.Interactions.Shared;
using Loot = StandardContent.Actions.Loot.Loot;
using SocialInteraction = StandardContent.Interactions.Social.SocialInteraction;
using StandardContent.TestConditions;
using System.Linq;
using StandardContent.Shared.Utilities;

namespace StandardContent.Buffs.Actions
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffSocialInteractions : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims with the buff will have new social interactions they can use.");

		public override string GroupLabel { get; } = "Actions";

		public override string Label { get; } = "Social Interactions";

		public override BuildScript GetBuildScript(Component component, object parameter)
		{
			return new BaseBuildScript();
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				// Exactly one "actor_mixers" tuple is added per export, however many rows there
				// are.
				var listValue = script.Tuning.Get<TunableList>("actor_mixers").Add<TunableTuple>();
				listValue.Set<TunableBasic>("key", "13998");

				// The final argument is the list each row receives as its export parameter, which
				// Value.GetExportScript casts to a TunableList.
				PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, null, listValue.Get<TunableList>("value"));
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("LearnAncestorTrait", new BooleanPlug
			{
				Label = "Know Personality Trait from Ancestor Elements",
				DefaultValue = true,
				HelpInfo = HelpInfo.CreateSimple("If checked, performing the interaction will cause Sims to know the trait of the other Sim that was generated from the nearest ancestor in the Element tree (for example, if this is a core buff, the Sim will learn the trait that it's a core buff of). If there are no ancestor traits, this will have no effect. This should generally remain checked if the interaction is related to a trait in any way.")
			});
			// Hidden and limited to new elements, so this loot is produced by the build rather
			// than picked in the editor.
			schema.Add(new RefSchemaItemCreator("LearnAncestorTraitLoot", typeof(Loot))
			{
				Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
				Label = "Learn Ancestor Trait Loot",
				IsHidden = true
			});
			schema.Add("Values", ListPlug.Create(typeof(Value), typeof(SocialInteraction)));
		}

		protected class BaseBuildScript : BuildScript
		{
			protected override void Run()
			{
				// When the flag is off, no loot is generated, and the rows skip the loot step
				// because they check the same flag.
				if (Compo.GetValueAsBool("LearnAncestorTrait"))
				{
					var ancestor = GetAncestorTrait();

					if (ancestor != null)
					{
						Compo.GenerateElement("LearnAncestorTraitLoot", elem =>
						{
							// The KnowTraitAction's "Traits" entry is keyed by the loot property,
							// and its value is set to the trait element that was found.
							elem.GetUnownedCompo(false, CompoPlugReg.Get<KnowTraitAction>())
								.GetCompoForCollection("Traits", Compo.GetObject("LearnAncestorTraitLoot"))
								.GetObject("Value").SetGenElement(ancestor);
						});
					}
				}

				// The rows are built after the ancestor loot, so each reads this build's loot.
				Compo.BuildCollectionCompos("Values");
			}

			private Element GetAncestorTrait()
			{
				// The walk starts at the element that owns this component and climbs one parent at
				// a time, so the nearest match wins.
				var nextElement = Compo.GetParentElement();

				while (true)
				{
					// Both tests must pass: the element must use the Trait plug and carry a
					// PersonalityTrait component, so a trait without one is passed over and the
					// climb continues.
					if ((object)nextElement.Plug == ElementPlugReg.Get<Traits.Trait>()
						&& CompoFinderUtil.GetFirstCompo(nextElement, CompoPlugReg.Get<Traits.TraitTypes.PersonalityTrait>()) != null)
						return nextElement;

					nextElement = nextElement.GetParentElement();

					// Reaching the root without a match returns null, and the build then makes no
					// trait loot.
					if (nextElement == null)
						break;
				}

				return null;
			}
		}

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// One handler per plug instance serves the schema, the row labels and every
			/// ValueBuildScript, which gets it through its property.
			/// </summary>
			public SocialRefHandler RefHandler { get; } = new SocialRefHandler();

			public override BuildScript GetBuildScript(Component component, object parameter)
			{
				return new ValueBuildScript
				{
					RefHandler = RefHandler
				};
			}

			public ExportScript GetExportScript(Component component, object parameter)
			{
				// The parameter must be the TunableList passed from the outer export; each row
				// appends its referenced interaction's strings to it.
				return new RelayExportScript(script => { ((TunableList)parameter).AddRange(script.Compo.GetObject("Value").GetExportStrings()); });
			}

			protected override string GenerateLabel(Component component)
			{
				return RefHandler.GenerateLabel(component);
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(RefHandler.OnSetupSchema());
				// The test condition set is shown only while the row's reference is of the New
				// type.
				schema.Add(new RefSchemaItemCreator("GlobalTestConditionSet", typeof(TestConditionSet))
				{
					Label = "Global Test Condition Set",
					CheckVisibility = property => ((ObjectProp)property).IsRefType(RefTypes.New),
					Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly
				});
			}

			protected class ValueBuildScript : BuildScript
			{
				public SocialRefHandler RefHandler { get; set; }

				protected override void Run()
				{
					// The handler runs the row's build and calls AdditionalInteractionSetup on the
					// interaction element it produces.
					RefHandler.OnBuild(this, AdditionalInteractionSetup);
				}

				private void AdditionalInteractionSetup(Property property, Element element)
				{
					// Set icon from the parent buff's Buff Info
					Component groupFilter = Compo.GetParentElement().GetFirstCompo(CompoPlugReg.Get<BuffInfo>());

					// If the buff has no BuffInfo component, the icon is left untouched.
					if (groupFilter != null)
					{
						element.GetUnownedCompo(true, CompoPlugReg.Get<InteractionPieMenuIcon>()).SetGenValue("Value", groupFilter.GetValueAsObject("Icon"));
					}

					// The global test component is fetched first, so the generated condition set
					// can be cloned into its "Value" right after generation.
					Component interactionGlobalTest = element.GetUnownedCompo(true, CompoPlugReg.Get<InteractionGlobalTest>());

					Compo.GenerateElement("GlobalTestConditionSet", SetupTestCondition);

					Compo.GetObject("GlobalTestConditionSet").CloneProp(interactionGlobalTest, "Value");

					// With no template component, the ancestor-trait loot step is skipped for this
					// row.
					var interactionTemplateCompo = RefHandler.GetTemplateCompo(Compo.GetObject("Value"), element);

					if (interactionTemplateCompo != null)
					{
						var parentCompo = Compo.GetParentCompo();

						// This reads the flag on the outer BuffSocialInteractions component, the
						// same one its build checked before generating the loot.
						if (parentCompo.GetValueAsBool("LearnAncestorTrait"))
						{
							var loot = parentCompo.GetObject("LearnAncestorTraitLoot");
							var traitLootElement = loot.GetReferencedElement();

							if (traitLootElement != null)
							{
								// The owned loot entry is keyed by the parent's loot property, so
								// each row gets one such entry in the template's Loot collection.
								var ancestorLootCompo = interactionTemplateCompo.GetCollection("Loot").GetOwnedCompo(loot, null, false);

								// Every boolean property on that loot entry is set to true.
								foreach (var traitLoot in ancestorLootCompo.GetAllObjectProps().Where(x => x.Plug is BooleanPlug))
									traitLoot.SetGenValue(true);

								// The parent's generated loot reference is copied into the entry's
								// "Value".
								loot.CloneProp(ancestorLootCompo, "Value");
							}
						}
					}

				}

				private void SetupTestCondition(ObjectProp property, Element element)
				{
					// The generated BuffTest whitelists the buff element that owns this component.
					element.GetOwnedCompo(property, CompoPlugReg.Get<BuffTest>(), true).GetCollection("Whitelist", true).GetOwnedCompo(property, CompoPlugReg.Get<BuffTest.WhitelistValue>(), true)
						.GetObject("Value").SetGenElement(Compo.GetParentElement());
				}
			}
		}
	}
}
