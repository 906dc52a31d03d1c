/*
 * Defines the editor handler for a career level reference. OnSchema lays out the fields a user
 * fills in, and RefHandler adds the promotion reward fields at the end. When the element is
 * created, OnElementCreateBeforeBuild pulls career components onto it and copies the field values
 * into them. TuneDayAndTime handles the schedule. The objective set and promotion reward are
 * copied only when their reference is not None. The same RefHandler instance serves both schema
 * and build, so its PropId must match the "PromotionReward" key read during creation.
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
using System;

namespace StandardContent.Shared.Utilities
{
	public class CareerLevelRefHandler : RefPropHandler
	{
		public Type ObjectivePlugType { get; set; }
		/// <summary>
		/// Reads the referenced object at PropId and labels it with its Title. If GetValueAsString
		/// returns null, it falls back to RefPlug's generic label for that element.
		/// </summary>
		public string GenerateLabel(Component component)
		{
			var element = PropGetter.GetObject(component, PropId, true);
			return PropGetter.GetValueAsString(element, "Title", false) ?? RefPlug.GenerateLabel(element);
		}
		protected override PropSchemaItemCollection OnSchema()
		{
			// Defaults describe a weekday job: Monday to Friday are on and the weekend is off.
			// Start is 9:00 and Duration is 8 hours, so the shift ends at 17:00. StartHour is held
			// to 0–23 and StartMinute to 0–59. Duration and pay only have a floor of zero.
			var plug = new PropSchemaItemCollection
			{
				new PropSchemaItem("Title", new TextPlug("Title")
					{ 
						CheckVisibility = CommonRefVisActions.MustBeNew
					}),
				new PropSchemaItem("Description", new TextPlug("Description")
					{ 
						CheckVisibility = CommonRefVisActions.MustBeNew,
						IsMultiLine = true
					}),
				new PropSchemaItem("SimoleonsPerHour", new IntegarPlug
					{ Label = "Simoleons Per Hour", Minimum = 0, DefaultValue = 0, 
					CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("StartHour", new IntegarPlug
					{ Label = "Start Hour", Minimum = 0, Maximum = 23, DefaultValue = 9, 
					CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("StartMinute", new IntegarPlug
					{ Label = "Start Minute", Minimum = 0, DefaultValue = 0, Maximum = 59, 
					CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Duration", new DoublePlug
					{ Label = "Duration (Hours)", Minimum = 0d, DefaultValue = 8, 
					CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Monday", new BooleanPlug("Monday", true)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Tuesday", new BooleanPlug("Tuesday", true)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Wednesday", new BooleanPlug("Wednesday", true)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Thursday", new BooleanPlug("Thursday", true)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Friday", new BooleanPlug("Friday", true)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Saturday", new BooleanPlug("Saturday", false)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("Sunday", new BooleanPlug("Sunday", false)
					{ CheckVisibility = CommonRefVisActions.MustBeNew }),
				new PropSchemaItem("IdealEmotion", OptionPlug.CreateFromEnum("Ideal Emotion",
					typeof(StandardContent.Careers.Levels.General.CareerEmotionModifiers.Emotions), 0u)),
				new RefSchemaItemCreator("ObjectiveSet", typeof(StandardContent.Aspirations.ObjectiveSets.CareerObjectiveSetElement))
				{
					Label = "Promotion Tasks Objective Set",
					DefaultType = RefTypes.None
				}.Create(),
				RefHandler.OnSetupSchema()
			};

			return plug;
		}
		protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
		{
			// Generates the ObjectiveSet element, and SetupObjectiveSet prepares that new element.
			ElementMethods.GenerateElement(prop, "ObjectiveSet", SetupObjectiveSet);

			// Title and Description are read from the editor property and written into the level's
			// info component.
			var compo1 = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerLevelInfo>());
			PropGetter.SetGenValue(compo1, "Title", PropGetter.GetValueAsObject(prop, "Title", true));
			PropGetter.SetGenValue(compo1, "Description", PropGetter.GetValueAsObject(prop, "Description", true));

			// These components are only placed on the element. No values are written to them here.
			CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerStatistic>());

			CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerBasePerformance>());

			CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerMissedWorkPenalty>());

			CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerStandardPerformanceModifiers>());
			
			var compo7 = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerEmotionModifiers>());
			PropGetter.SetGenValue(compo7, "IdealEmotion", PropGetter.GetValueAsObject(prop, "IdealEmotion", true));

			var compo8 = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StandardContent.Careers.Levels.PayTypes.CareerSimoleonsPerHour>());
			// The pay field is named SimoleonsPerHour in the schema, but the component stores it
			// under "Value".
			PropGetter.SetGenValue(compo8, "Value", PropGetter.GetValueAsObject(prop, "SimoleonsPerHour", true));

			TuneDayAndTime(prop, element);

			// A None objective set leaves the element without a CareerObjectiveSet component.
			// Otherwise the reference is cloned into that component's "Value".
			if (!RefPlug.IsRefType(PropGetter.GetObject(prop, "ObjectiveSet", true), RefTypes.None))
			{
				var compo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerObjectiveSet>());
				Constructor.Scripts.StandardMethods.PropertyMethods.CloneProp(PropGetter.GetObject(prop, "ObjectiveSet", true), compo, "Value");
			}

			if (!RefPlug.IsRefType(PropGetter.GetObject(prop, "PromotionReward", true), RefTypes.None))
			{

				// The reward reference is built by RefHandler first, and only then cloned into
				// CareerPromotionReward. This keeps the component tied to the processed reward.
				RefHandler.OnBuild(args, null, prop);
				var compo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerPromotionReward>());
				Constructor.Scripts.StandardMethods.PropertyMethods.CloneProp(PropGetter.GetObject(prop, "PromotionReward", true), compo, "Value");
			}
		}
		/// <summary>
		/// Gives a newly generated objective set its ObjectiveSetObjectives component and marks
		/// that generator expanded.
		/// </summary>
		private void SetupObjectiveSet(ObjectProp property, Element element)
		{
			var compo = 
				CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Aspirations.ObjectiveSets.General.ObjectiveSetObjectives>());
			compo.IsGeneratorExpanded = true;
		}
		/// <summary>
		/// PropId "PromotionReward" is the key that OnElementCreateBeforeBuild checks and clones.
		/// Because DefaultRefType is None, a level gets no promotion reward component unless the
		/// user changes it. That matches the notice that only the first level should leave it None.
		/// </summary>
		public RewardRefHandler RefHandler { get; set; } = new RewardRefHandler
		{
			AutoIcon = new ImagePropValue
			{
				InstanceKeyString = "2f7d0004:00000000:a6ed756af9cb04a1"
			},
			IncludeRewardMoney = true,
			IncludeInfo = false,
			PropId = "PromotionReward",
			PropLabel = "Reward when promoted TO (not from) this career level",
			Notice = "The simoleon bonus a Sim receives when being promoted is part of the reward. This should usually be set to \"None\" for the first level but \"New Element\" for all other levels.",
			DefaultRefType = RefTypes.None,
			IncludeNotification = false
		};
		protected override RefSchemaItemCreator.TypeMode ItemMode { get; } = RefSchemaItemCreator.TypeMode.Automatic;
		/// <summary>
		/// The type of element this handler creates and references.
		/// </summary>
		protected override Type PlugOption { get; } = typeof(StandardContent.Careers.Levels.CareerLevel);
		/// <summary>
		/// Copies the schedule fields into the CareerDayAndTime component. The weekday flags keep
		/// their names, but StartHour and StartMinute become Hour and Minute. For example, the
		/// defaults write Hour 9, Minute 0 and Duration 8.
		/// </summary>
		void TuneDayAndTime(ObjectProp property, Element element)
		{
			var compo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<StandardContent.Careers.Levels.General.CareerDayAndTime>());
			PropGetter.SetGenValue(compo, "Monday", PropGetter.GetValueAsObject(property, "Monday", true));
			PropGetter.SetGenValue(compo, "Tuesday", PropGetter.GetValueAsObject(property, "Tuesday", true));
			PropGetter.SetGenValue(compo, "Wednesday", PropGetter.GetValueAsObject(property, "Wednesday", true));
			PropGetter.SetGenValue(compo, "Thursday", PropGetter.GetValueAsObject(property, "Thursday", true));
			PropGetter.SetGenValue(compo, "Friday", PropGetter.GetValueAsObject(property, "Friday", true));
			PropGetter.SetGenValue(compo, "Saturday", PropGetter.GetValueAsObject(property, "Saturday", true));
			PropGetter.SetGenValue(compo, "Sunday", PropGetter.GetValueAsObject(property, "Sunday", true));

			PropGetter.SetGenValue(compo, "Hour", PropGetter.GetValueAsObject(property, "StartHour", true));
			PropGetter.SetGenValue(compo, "Minute", PropGetter.GetValueAsObject(property, "StartMinute", true));
			PropGetter.SetGenValue(compo, "Duration", PropGetter.GetValueAsObject(property, "Duration", true));
		}
	}
}
