/*
 * Turns a list of up to 35 user-written career chance cards into a generated adventure-moment
 * setup. BaseBuildScript configures an InteractionAdventureMoments component to start at the
 * "Career_Starter" moment and generates a hidden AdventureMomentsSet element. Through the
 * SetupMomentsSet callback it gives that set an icon, a starter component, one ChanceCard per list
 * entry and a chooser card. A single ChanceCardValueData object is shared by every
 * ValueBuildScript in the list, carrying the target element and a running index. That index names
 * the cards "Career_ChanceCard01", "Career_ChanceCard02" and so on, in build order, and the
 * chooser card links to the same keys.
 */
using System;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Careers.Base.General;
using StandardContent.Interactions.AdventureMoments;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Shared.BasicExtras;

namespace StandardContent.Careers.Interactions
{
	[AcceptedByElement(typeof(CareerInteraction), 1)]
	public class CareerChanceCards : SelfGeneratorCompoBase
	{
		/// <summary>
		/// A new ChanceCardValueData is made on every build, so card numbering restarts at 1 each
		/// time.
		/// </summary>
		public override BuildScript GetBuildScript(Component component, object parameter)
		{
			return new CareerChanceCards.BaseBuildScript
			{
				Data = new CareerChanceCards.ChanceCardValueData()
			};
		}

		protected override void OnSetup(PropSchema schema)
		{
			// The limit of 35 keeps the card numbers within the two digits that the "{0:00}"
			// format pads to.
			schema.Add("Values", ListPlug.Create(typeof(CareerChanceCards.Value), new ListPlugBuildOptions
			{
				Limit = 35
			}), null);
			// The set can only be created new and is hidden from the user; the build script fills
			// it and copies it into the adventure-moments component.
			schema.Add(new RefSchemaItemCreator("AdventureMomentsSet", typeof(StandardContent.Interactions.AdventureMoments.AdventureMomentSet))
			{
				Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
				IsHidden = true
			});
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component allows you to add chance cards to a career. Chance cards are the dialogs that show up while your Sim is at work that allow you to select from two options.");

		public override string GroupLabel { get; } = "Adventure Moments";

		public override string Label { get; } = "Career Chance Cards";

		protected class BaseBuildScript : BuildScript
		{
			protected override void Run()
			{
				// The waits and delay are fixed; only the starting moment key links the component
				// to the cards generated below.
				Component unownedCompo = CompoCreatorUtil.GetUnownedCompo(base.GetElement(), false, CompoPlugReg.Get<InteractionAdventureMoments>());
				PropGetter.SetGenValue(unownedCompo, "InitialMomentKey", "Career_Starter");
				PropGetter.SetGenValue(unownedCompo, "WaitTimeMin", 1);
				PropGetter.SetGenValue(unownedCompo, "WaitTimeMax", 30);
				PropGetter.SetGenValue(unownedCompo, "RunAtBeginning", true);
				PropGetter.SetGenValue(unownedCompo, "Delay", 60);
				ElementMethods.GenerateElement(base.Compo, "AdventureMomentsSet", new Action<ObjectProp, Element>(this.SetupMomentsSet));
				PropGetter.GetObject(unownedCompo, "Value", true).CloneFrom(PropGetter.GetAnyProp(base.Compo, "AdventureMomentsSet"));
			}

			private void SetupMomentsSet(ObjectProp property, Element element)
			{
				// This must be set before BuildCollectionCompos runs, because each
				// ValueBuildScript creates its ChanceCard on Data.Element.
				this.Data.Element = element;
				this.AddIcon(property, element);
				CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerChanceCardStarter>());
				PropertyMethods.BuildCollectionCompos(base.Compo, "Values", this.Data);
				this.BuildCardChooser(property, element);
			}

			private void AddIcon(ObjectProp property, Element element)
			{
				Component unownedCompo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<AdventureMomentsDefaultIcon>());
				// Walks up two parent levels to find the career's CareerInfo; if none exists, the
				// icon component is still created but gets no value.
				Component firstCompo = CompoFinderUtil.GetFirstCompo(base.Compo.GetParentElement().GetParentElement(), CompoPlugReg.Get<CareerInfo>(), true);
				if (firstCompo != null)
				{
					PropGetter.SetGenValue(unownedCompo, "Value", PropGetter.GetValueAsObject(firstCompo, "Icon", true));
				}
			}

			private void BuildCardChooser(ObjectProp property, Element element)
			{
				Component ownedCompo = CompoCreatorUtil.GetOwnedCompo(element, property, CompoPlugReg.Get<ChanceCard>(), false);
				PropGetter.SetGenValue(ownedCompo, "Key", "Career_ChooseCard");
				CollectionProp collection = PropGetter.GetCollection(CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(ownedCompo, "Actions", true), property, CompoPlugReg.Get<ChanceCard.ActionValue>(), false), "PotentialResults", true);
				// Counts the built Value components rather than reading Data.Index. With 3
				// entries, i runs 0 to 2 and yields "Career_ChanceCard01" to
				// "Career_ChanceCard03", which match the keys ValueBuildScript assigned starting
				// from Index 1.
				int num = CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(base.Compo, "Values", true), true, CompoPlugReg.Get<Value>()).Count<Component>();
				for (int i = 0; i < num; i++)
				{
					// Owning each result by (property, i) gives every iteration its own
					// ActionResult, each holding one NextMoment.
					PropGetter.SetGenValue(CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(CompoCreatorUtil.GetOwnedCompo(collection, new CompoOwner(property, i), false, CompoPlugReg.Get<ChanceCard.ActionValue.ActionResult>()), "NextMoments", true), property, CompoPlugReg.Get<ChanceCard.ActionValue.ActionResult.NextMoment>(), false), "Value", string.Format("Career_ChanceCard{0:00}", i + 1));
				}
			}

			public CareerChanceCards.ChanceCardValueData Data { get; set; }
		}

		public class Value : ListValueComponentPlug
		{
			public override BuildScript GetBuildScript(Component component, object parameter)
			{
				return new CareerChanceCards.Value.ValueBuildScript
				{
					Data = (CareerChanceCards.ChanceCardValueData)parameter
				};
			}

			protected override string GenerateLabel(Component component)
			{
				// Falls back to "Undefined" when no Title has been entered.
				return PropGetter.GetValueAsString(component, "Title", true) ?? "Undefined";
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add("Title", new TextPlug("Dialog Title"), null);
				schema.Add("Text", new TextPlug("Dialog Text"), null);
				schema.Add("Button1Text", new TextPlug("Result 1 Button Text"), null);
				schema.Add("Result1Outcomes", ListPlug.Create(typeof(ChanceCard.ActionValue.ActionResult), new ListPlugBuildOptions
				{
					ShouldAutoBuild = true,
					Label = "Result 1 Potential Outcomes",
					HelpInfo = HelpInfo.CreateSimple("A list of possible outcomes. The outcome will be chosen randomly, but you can add modifiers that increase the chance if the Sim meets a set of conditions.")
				}), null);
				schema.Add("Button2Text", new TextPlug("Result 2 Button Text"), null);
				schema.Add("Result2Outcomes", ListPlug.Create(typeof(ChanceCard.ActionValue.ActionResult), new ListPlugBuildOptions
				{
					ShouldAutoBuild = true,
					Label = "Result 2 Potential Outcomes",
					HelpInfo = HelpInfo.CreateSimple("A list of possible outcomes. The outcome will be chosen randomly, but you can add modifiers that increase the chance if the Sim meets a set of conditions.")
				}), null);
			}

			public class ValueBuildScript : BuildScript
			{
				public CareerChanceCards.ChanceCardValueData Data { get; set; }

				protected override void Run()
				{
					ObjectProp objectProp = PropGetter.GetObject(base.Compo, "Text", true);
					// The "Text" property owns the generated card, so each list entry maps to its
					// own ChanceCard on the shared element.
					Component ownedCompo = CompoCreatorUtil.GetOwnedCompo(this.Data.Element, objectProp, CompoPlugReg.Get<ChanceCard>(), false);
					PropGetter.SetGenValue(ownedCompo, "Key", string.Format("Career_ChanceCard{0:00}", this.Data.Index));
					PropGetter.SetGenValue(ownedCompo, "DialogTitle", PropGetter.GetValueAsObject(base.Compo, "Title", true));
					PropGetter.SetGenValue(ownedCompo, "DialogMessage", PropGetter.GetValueAsObject(base.Compo, "Text", true));
					CollectionProp collection = PropGetter.GetCollection(ownedCompo, "Actions", true);
					Component ownedCompo2 = CompoCreatorUtil.GetOwnedCompo(collection, objectProp, CompoPlugReg.Get<ChanceCard.ActionValue>(), true);
					PropGetter.SetGenValue(ownedCompo2, "ButtonText", PropGetter.GetValueAsObject(base.Compo, "Button1Text", true));
					PropGetter.GetAnyProp(ownedCompo2, "PotentialResults").CloneFrom(PropGetter.GetAnyProp(base.Compo, "Result1Outcomes"));
					// The owner index 1 keeps this second action separate from the first one
					// created with the same property.
					Component ownedCompo3 = CompoCreatorUtil.GetOwnedCompo(collection, new CompoOwner(objectProp, 1), true, CompoPlugReg.Get<ChanceCard.ActionValue>());
					PropGetter.SetGenValue(ownedCompo3, "ButtonText", PropGetter.GetValueAsObject(base.Compo, "Button2Text", true));
					PropGetter.GetAnyProp(ownedCompo3, "PotentialResults").CloneFrom(PropGetter.GetAnyProp(base.Compo, "Result2Outcomes"));
					// Incrementing after the key is used gives the next entry the next number, so
					// keys follow the order the list is built in.
					this.Data.Index++;
				}
			}
		}

		public class ChanceCardValueData
		{
			public Element Element { get; set; }

			public int Index { get; set; } = 1;
		}
	}
}
