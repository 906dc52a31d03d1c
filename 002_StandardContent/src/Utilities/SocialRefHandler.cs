/*
 * Defines a reference-property handler that creates social interaction elements from a small form
 * of settings. GetAdditionalSchemaItems declares the fields (name, target name, type, balloon
 * category, animation, joke flag). When a new element is built, SetupNewElement turns the chosen
 * type into components through GetTemplateCompo and applies the chosen animation IDs to the
 * result. It then generates a balloon category element and adds an InteractionName component.
 * GenerateLabel reads the same "Name" field, so the form and the label stay in step.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Balloons;
using StandardContent.MixerInteractions;
using StandardContent.SocialInteractions;
using StandardContent.SocialInteractions.General;
using StandardContent.SocialInteractions.Templates;
using StandardContent.InteractionsShared;
using System;
using System.Collections.Generic;
using Constructor.HelpPages;

namespace StandardContent.Utilities
{
	public class SocialRefHandler : RefPropHandler
	{
		/// <summary>
		/// Uses the entered "Name" as the label and only falls back to GeneralRefUtil's generated
		/// label when that value is null.
		/// </summary>
		public string GenerateLabel(Component component)
		{
			ObjectProperty prop = component.GetObjectProp(PropertyId, true);
			return prop.GetStringValue("Name", false) ?? GeneralRefUtil.GenerateLabel(prop);
		}

		/// <summary>
		/// Builds the components for the selected Type on the element and returns the main
		/// interaction component. Some types first add helper components, so the returned component
		/// is always the last one generated in its case. A stored value with no matching case
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public Component GetTemplateCompo(ObjectProperty property, Element element)
        {
			switch ((Types)property.GetObjectValue("Type"))
			{
				case Types.Friendly:
					{
						return element.GenerateCompo(true, CompoPlugReg.Get<FriendlySocialInteraction>());
					}
				case Types.Funny:
					{
						element.GenerateCompo(true, CompoPlugReg.Get<EffectEntireGroup>());
						Component compo = element.GenerateCompo(true, CompoPlugReg.Get<FunnySocialInteraction>());
						// IsJoke is only read for Funny, which matches the schema showing that
						// checkbox only when Type is Funny; it is copied only when true.
						if (property.GetBoolValue("IsJoke"))
						{
							compo.SetProp("IsJoke", true);
						}
						return compo;
					}
				case Types.Mean:
					{
						return element.GenerateCompo(false, CompoPlugReg.Get<MeanSocialInteraction>());
					}
				case Types.Mischief:
					{
						element.GenerateCompo(true, CompoPlugReg.Get<EffectEntireGroup>());
						return element.GenerateCompo(false, CompoPlugReg.Get<MischiefSocialInteraction>());
					}
				case Types.Romance:
					{
						return element.GenerateCompo(false, CompoPlugReg.Get<RomanceSocialInteraction>());
					}
				case Types.Fight:
					{
						return element.GenerateCompo(false, CompoPlugReg.Get<FightSocialInteraction>());
					}
				case Types.PracticeFighting:
					{
						return element.GenerateCompo(false, CompoPlugReg.Get<FriendlyFightSocialInteraction>());
					}
				case Types.TellStory:
					{
						element.GenerateCompo(true, CompoPlugReg.Get<EffectEntireGroup>());
						// Both story types add a LockoutTime whose bounds are both 30, so the
						// range collapses to a single fixed value.
						Component storyTimer = element.GenerateCompo(true, CompoPlugReg.Get<LockoutTime>());
						storyTimer.SetProp("LowerBound", 30);
						storyTimer.SetProp("UpperBound", 30);
						return element.GenerateCompo(false, CompoPlugReg.Get<TellStorySocialnteraction>());
					}
				case Types.TellFunnyStory:
					{
						element.GenerateCompo(true, CompoPlugReg.Get<EffectEntireGroup>());
						Component storyTimer = element.GenerateCompo(true, CompoPlugReg.Get<LockoutTime>());
						storyTimer.SetProp("LowerBound", 30);
						storyTimer.SetProp("UpperBound", 30);
						return element.GenerateCompo(true, CompoPlugReg.Get<TellFunnyStorySocialnteraction>());
					}
			}
			// Reached only if the stored Type value is outside the enum's declared values.
			throw new ArgumentOutOfRangeException();
		}

		protected override IEnumerable<PropSchemaItem> GetAdditionalSchemaItems()
		{
			List<PropSchemaItem> pairs = new List<PropSchemaItem>();
			pairs.Add(new PropSchemaItem("Name", new TextPlug()
			{
				Label = "Name",
				CheckVisibility = CommonRefVisActions.MustBeNew
			}));
			pairs.Add(new PropSchemaItem("TargetName", new TextPlug()
			{
				Label = "Target Name",
				CheckVisibility = CommonRefVisActions.MustBeNew,
				HelpInfo = HelpInfo.CreateSimple("This is the name that will be displayed when hovering over the icon in the interaction queue for the Sim who is the target of the interaction. For example, \"Tell Joke\" becomes \"Listen to {0.SimFirstName}'s Joke\"")
			}));
			// The option stores the enum's numeric value, which GetTemplateCompo casts back to
			// Types, so changing an enum member's number changes what existing data selects.
			pairs.Add(new PropSchemaItem("Type", OptionPlug.CreateFromEnum("Type", typeof(Types), 0U)));
			pairs.Add(new RefSchemaItemCreator("BalloonCategory", typeof(StandardContent.Balloons.BalloonCategory))
			{
				Label = "Balloon Category",
				CheckVisibility = CommonRefVisActions.MustBeNew,
				DefaultType = default(RefTypes)
			}.Create());
			pairs.Add(new PropSchemaItem("Animation", OptionPlug.CreateFromEnum("Animation", typeof(Animations), 0u)));
			pairs.Add(new PropSchemaItem("IsJoke", new BooleanPlug()
			{
				Label = "Count Towards \"Tell Joke\" Interactions",
				CheckVisibility = (Property prop) => (Types)prop.GetNearestAncestor<ObjectProperty>(false).GetObjectValue("Type") == Types.Funny
			}));
			return pairs;
		}

		/// <summary>
		/// Order matters: the interaction component must exist before the balloon category is
		/// cloned into its "BalloonCategory" prop. If no component comes back, the method returns
		/// before any balloon or name setup is done.
		/// </summary>
		protected override void SetupNewElement(BuildScript script, ObjectProperty property, Element element)
		{
			var templateCompo = GenerateTemplateCompo(property, element);
			if(templateCompo == null)
            {
				return;
            }

			// TuneBalloonCategory is passed as the callback for the generated balloon category
			// element.
			property.GenerateElement("BalloonCategory", TuneBalloonCategory);
			CompoCloner.CloneProp((Property)property.GetObjectProp("BalloonCategory"), templateCompo, "BalloonCategory");

			var prop = element.GenerateCompo(true, CompoPlugReg.Get<InteractionName>());
			// Name and TargetName are copied as entered into a separate InteractionName component,
			// not onto the interaction component.
			prop.SetProp("Name", property.GetObjectValue("Name"));
			prop.SetProp("TargetName", property.GetObjectValue("TargetName"));
		}

		/// <summary>
		/// Applies the animation choice and then marks the component as not global and expanded
		/// before handing it to SetupNewElement.
		/// </summary>
		private IProjectNode GenerateTemplateCompo(ObjectProperty property, Element element)
        {
			var temp = GetTemplateCompo(property, element);
			if(temp == null)
            {
				return null;
            }

			TuneAnimation(temp, property);

			temp.SetProp("IsGlobal", false);
			temp.IsGeneratorExpanded = true;
			return temp;
		}

		/// <summary>
		/// Returns the success, failure and optional looping animation IDs for the chosen
		/// Animation. Auto and any unlisted value return null, which leaves the component's
		/// animations untouched. Only ScaryStory supplies a third ID.
		/// </summary>
		private Tuple<string, string, string> GetAnimationIds(ObjectProperty property)
        {
			switch((Animations)property.GetObjectValue("Animation"))
            {
				case Animations.Auto:
				default:
					return null;
				case Animations.AskQuestion:
					return new Tuple<string, string, string>("11854", "11853", null);
				case Animations.Enthuse:
					return new Tuple<string, string, string>("76248", "76247", null);
				case Animations.PepTalk:
					return new Tuple<string, string, string>("11863", "11862", null);
				case Animations.Complain:
					return new Tuple<string, string, string>("11893", "11892", null);
				case Animations.TellJoke:
					return new Tuple<string, string, string>("11845", "11844", null);
				case Animations.Insult:
					return new Tuple<string, string, string>("11947", "11939", null);
				case Animations.FlirtyCompliment:
					return new Tuple<string, string, string>("12004", "12003", null);
				case Animations.ScaryStory:
					return new Tuple<string, string, string>("11955", "11953", "11954");
			}
        }

		private void TuneAnimation(Component compo, ObjectProperty property)
        {
			var anims = GetAnimationIds(property);
			if(anims != null)
            {
				var looping = compo.GetObjectProp("LoopingAnimation", false);
				// The looping ID is applied only when both an ID exists and the component actually
				// has a "LoopingAnimation" property, which is fetched without the flag used for
				// the other two lookups.
				if (anims.Item3 != null && looping != null)
				{
					RefSetterUtil.SetGeneratedInput(looping, anims.Item3);
				}
				RefSetterUtil.SetGeneratedInput(compo.GetObjectProp("SuccessAnimation"), anims.Item1);
				RefSetterUtil.SetGeneratedInput(compo.GetObjectProp("FailureAnimation"), anims.Item2);
			}
		}

		private void TuneBalloonCategory(ObjectProperty property, Element top)
        {
			// Adds Balloons and SpeechBalloons to the generated balloon category element,
			// expanding only the first.
			top.GenerateCompo(true, CompoPlugReg.Get<Balloons.Balloons>()).IsGeneratorExpanded = true;
			top.GenerateCompo(true, CompoPlugReg.Get<SpeechBalloons>());
		}
		protected override Type PlugOption { get; } = typeof(SocialInteraction);

		protected enum Types : uint
        {
			Friendly = 0u,
			Funny = 1u,
			Mean = 2u,
			Mischief = 3u,
			Romance = 4u,
			Fight = 5u,
			PracticeFighting = 6u,
			TellStory = 7u,
			TellFunnyStory = 8u
		}

		/// <summary>
		/// Numeric values are not in declaration order (PepTalk is 8), so it is the numbers, not
		/// the order, that map stored data to members.
		/// </summary>
		protected enum Animations : uint
        {
			Auto = 0u,
			AskQuestion = 1u,
			Enthuse = 2u,
			PepTalk = 8u,
			Complain = 3u,
			TellJoke = 4u,
			Insult = 5u,
			FlirtyCompliment = 6u,
			ScaryStory = 7u
        }
	}
}
