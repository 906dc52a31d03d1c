/*
 * Defines the editor fields for a social interaction reference and, when a new element is created,
 * turns them into components. OnSchema declares the fields. OnElementCreateBeforeBuild reads them:
 * GetTemplateCompo picks a template component by the stored Type value, and GenerateTemplateCompo
 * applies animation, score and flags to it. After that, a balloon category element and an
 * interaction name component are generated. The Types and Animations enums supply the numeric
 * values that the option fields store and that the switches compare against.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Interactions.Balloons;
using StandardContent.Interactions.Mixer;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Social.General;
using StandardContent.Interactions.Social.Templates;
using System;
using Constructor.HelpPages;

namespace StandardContent.Shared.Utilities
{
	public class SocialRefHandler : RefPropHandler
	{
		protected override Type PlugOption { get; } = typeof(SocialInteraction);

		protected override PropSchemaItemCollection OnSchema()
		{
			// The keys given here ("Type", "Animation", "IsJoke", "MinScore" and the rest) are the
			// same strings read back through GetValueAsObject and GetValueAsBool further down, so
			// renaming one means changing every read of it.
			PropSchemaItemCollection items = new PropSchemaItemCollection
			{
				new PropSchemaItem("Name", new TextPlug("Name"){CheckVisibility = CommonRefVisActions.MustBeNew}),

				new PropSchemaItem("TargetName", new TextPlug("Target Name")
					{
						CheckVisibility = CommonRefVisActions.MustBeNew,
						HelpInfo = HelpInfo.CreateSimple("This is the name that will be displayed when hovering over the " +
						                                 "icon in the interaction queue for the Sim who is the target of the interaction. For example, " +
						                                 "\"Tell Joke\" becomes \"Listen to {0.SimFirstName}'s Joke\"")
					}),

				new PropSchemaItem("Type", OptionPlug.CreateFromEnum("Type", typeof(Types), 0u)),

				new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory)){
				    Label = "Balloon Category",
				    CheckVisibility = CommonRefVisActions.MustBeNew,
				    DefaultType = RefTypes.New
				}.Create(),

				new PropSchemaItem("Animation", OptionPlug.CreateFromEnum("Animation", typeof(Animations), 0u)),

				new PropSchemaItem("IsJoke", new BooleanPlug()
				{
					Label = "Count Towards \"Tell Joke\" Goals",
					CheckVisibility = prop => (uint) prop.GetParentObjectProp().GetValueAsObject("Type") == (uint) Types.Funny
				}),
				
				new PropSchemaItem("MinScore", new IntegarPlug
				{
					Minimum = 0,
					Label = "Minimum Required Score",
					HelpInfo = HelpInfo.CreateSimple("In order for the interaction to be available, the Sim must meet a " +
						"certain \"score\" requirements based on a variety of factors such as their emotion, social context and " +
						"relationship with the target. 15 and 17 are common values.")
				})
			};

			return items;
		}

		protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
		{
			// The template component is built first; if it comes back null, the method returns
			// before the balloon category or name component is generated.
			IHasProps compo = GenerateTemplateCompo(prop, element);

			if (compo == null)
				return;
			
			// TuneBalloonCategory is passed in as the callback that shapes the generated
			// BalloonCategory element.
			ElementMethods.GenerateElement(prop, "BalloonCategory", TuneBalloonCategory);

			// The BalloonCategory property is copied into the template component under the same
			// key, so the component refers to the category produced just above.
			PropertyMethods.CloneProp((Property)prop.GetObject("BalloonCategory"), compo, "BalloonCategory");

			// Generate the interaction Name component
			Component nameCompo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<InteractionName>());
			nameCompo.SetGenValue("Name", prop.GetValueAsObject("Name"));
			nameCompo.SetGenValue("TargetName", prop.GetValueAsObject("TargetName"));
		}

		/// <summary>
		/// Falls back to RefPlug.GenerateLabel when the "Name" value reads as null.
		/// </summary>
		public string GenerateLabel(Component component)
		{
			ObjectProp prop = component.GetObject(PropId);
			return prop.GetValueAsString("Name", false) ?? RefPlug.GenerateLabel(prop);
		}

		/// <summary>
		/// Gets or creates a Balloons component and marks it expanded, then does the same for
		/// SpeechBalloons, so a new category starts with that balloon set present.
		/// </summary>
		private void TuneBalloonCategory(ObjectProp property, Element element)
		{
			Component compo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<Balloons>());
			compo.IsGeneratorExpanded = true;

			// Select a default one
			CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<SpeechBalloons>());
		}

		/// <summary>
		/// Values are implicit and follow declaration order (Friendly = 0, Funny = 1 …
		/// TellFunnyStory = 8), so inserting or reordering a member changes how already stored Type
		/// values are read.
		/// </summary>
		protected enum Types : uint
		{
			Friendly,
			Funny,
			Mean,
			Mischief,
			Romance,
			Fight,
			PracticeFighting,
			TellStory,
			TellFunnyStory
		}

		/// <summary>
		/// Values are explicit and not in declaration order; PepTalk is 8 although it is listed
		/// fourth. A new member needs an unused number, and existing numbers must stay fixed.
		/// </summary>
		protected enum Animations : uint
		{
			Auto = 0,
			AskQuestion = 1,
			Enthuse = 2,
			PepTalk = 8,
			Complain = 3,
			TellJoke = 4,
			Insult = 5,
			FlirtyCompliment = 6,
			ScaryStory = 7,
		}

		/// <summary>
		/// Switches on the stored Type number; for example, a stored 1 matches Types.Funny. Some
		/// cases add helper components to the element before returning the main interaction
		/// component.
		/// </summary>
		public Component GetTemplateCompo(ObjectProp property, Element element)
		{
			switch ((uint)property.GetValueAsObject("Type"))
			{
				case (uint)Types.Friendly:
					return CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<FriendlySocialInteraction>());
				case (uint)Types.Funny:
					// Funny, Mischief, TellStory and TellFunnyStory also get an EffectEntireGroup
					// component; the other types do not.
					CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<EffectEntireGroup>());
					Component compo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<FunnySocialInteraction>());

					// The flag is only ever set to true here; a false IsJoke leaves the
					// component's own value in place. The schema shows this field only when Type
					// is Funny, which matches the only case that reads it.
					if (property.GetValueAsBool("IsJoke"))
						compo.SetGenValue("IsJoke", true);

					return compo;
				case (uint)Types.Mean:
					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MeanSocialInteraction>());
				case (uint)Types.Mischief:
					CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<EffectEntireGroup>());
					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MischiefSocialInteraction>());
				case (uint)Types.Romance:
					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<RomanceSocialInteraction>());
				case (uint)Types.Fight:
					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<FightSocialInteraction>());
				case (uint)Types.PracticeFighting:
					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<FriendlyFightSocialInteraction>());
				case (uint)Types.TellStory:
				{
					CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<EffectEntireGroup>());
					// LowerBound and UpperBound are both 30, so the lockout range collapses to one
					// value. TellFunnyStory repeats this setup.
					Component newCompo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<LockoutTime>());
					newCompo.SetGenValue("LowerBound", 30);
					newCompo.SetGenValue("UpperBound", 30);

					return CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<TellStorySocialnteraction>());
				}
				case (uint)Types.TellFunnyStory:
				{
					CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<EffectEntireGroup>());
					Component newCompo = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<LockoutTime>());
					newCompo.SetGenValue("LowerBound", 30);
					newCompo.SetGenValue("UpperBound", 30);

					return CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<TellFunnyStorySocialnteraction>());
				}
			}
			
			// Any Type number outside 0–8 ends up here and throws.
			throw new ArgumentOutOfRangeException();
		}

		private IHasProps GenerateTemplateCompo(ObjectProp property, Element element)
		{
			Component compo = GetTemplateCompo(property, element);

			if (compo == null)
				return null;

			// Animation is tuned first, then IsGlobal is forced to false, the component is
			// expanded, and MinScore is copied over from the reference's field.
			TuneAnimation(compo, property);
			compo.SetGenValue("IsGlobal", false);
			compo.IsGeneratorExpanded = true;
			compo.SetGenValue("MinScore", property.GetValueAsObject("MinScore"));
			return compo;
		}

		/// <summary>
		/// Item1 feeds SuccessAnimation, Item2 feeds FailureAnimation and Item3 feeds
		/// LoopingAnimation. Auto and any unlisted number return null, which leaves the component's
		/// animations untouched.
		/// </summary>
		private Tuple<string, string, string> GetAnimationIds(ObjectProp property)
		{
			switch ((uint)property.GetValueAsObject("Animation"))
			{
				case (uint)Animations.Auto:
					return null;
				case (uint)Animations.AskQuestion:
					return new Tuple<string, string, string>("11854", "11853", null);
				case (uint)Animations.Enthuse:
					return new Tuple<string, string, string>("76248", "76247", null);
				case (uint)Animations.PepTalk:
					return new Tuple<string, string, string>("11863", "11862", null);
				case (uint)Animations.Complain:
					return new Tuple<string, string, string>("11893", "11892", null);
				case (uint)Animations.TellJoke:
					return new Tuple<string, string, string>("11845", "11844", null);
				case (uint)Animations.Insult:
					return new Tuple<string, string, string>("11947", "11939", null);
				case (uint)Animations.FlirtyCompliment:
					return new Tuple<string, string, string>("12004", "12003", null);
				case (uint)Animations.ScaryStory:
					return new Tuple<string, string, string>("11955", "11953", "11954");
				default:
					return null;
			}
		}

		private void TuneAnimation(Component compo, ObjectProp property)
		{
			var animationTuple = this.GetAnimationIds(property);

			if (animationTuple != null)
			{
				ObjectProp loopingProp = compo.GetObject("LoopingAnimation", false);

				// The looping animation is set only when the tuple has a third id (only ScaryStory
				// does) and the component yields a LoopingAnimation prop.
				if (animationTuple.Item3 != null && loopingProp != null)
				{
					InputRefType.SetGeneratedInput(loopingProp, animationTuple.Item3);
				}

				InputRefType.SetGeneratedInput(compo.GetObject("SuccessAnimation"), animationTuple.Item1);
				InputRefType.SetGeneratedInput(compo.GetObject("FailureAnimation"), animationTuple.Item2);
			}
		}
	}
}
