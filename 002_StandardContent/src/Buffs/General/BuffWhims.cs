/*
 * Lets a buff offer whims through objective elements that point back at the buff. AddObjective
 * overrides the shared whims build script and receives a property and an element. It adds a
 * BuffObjective value entry for that property and sets the entry's reference to the buff element
 * that owns this component.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Aspirations.Objectives.Types;
using StandardContent.Shared;
using Element = Constructor.Elements.Element;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffWhims : ObjectiveWhimsComponentBase
	{
		public override BuildScript GetBuildScript(
			Component component,
			object parameter)
		{
			return new BaseBuildScript();
		}

		protected class BaseBuildScript : ObjectiveWhimsComponentBuildScript
		{
			protected override void AddObjective(
				ObjectProp property,
				Element element)
			{
				// Gets the element's BuffObjective component, then its Values collection, then the
				// BuffObjective.Value entry tied to this property.
				var valueCompo = CompoCreatorUtil.GetOwnedCompo(
					PropGetter.GetCollection(
						CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<BuffObjective>()),
						"Values",
						true),
					property,
					CompoPlugReg.Get<BuffObjective.Value>(),
					false);

				// Linking the entry to the parent element makes the objective refer to the buff
				// that owns this whims component.
				ExistingRefType.SetGenElement(
					PropGetter.GetObject(valueCompo, "Value"),
					this.Compo.GetParentElement());
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			@"This component lets you add whims that Sims may receive if they have the buff. This component is not intended to be used with trait core buffs - for those, add a Whims component to the trait element.",
			"TraitWhims",
			"More About Whims");
	}
}
