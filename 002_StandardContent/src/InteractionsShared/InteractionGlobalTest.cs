/*
 * Attaches a test condition set to an immediate, mixer or social interaction as its global tests.
 * At build time it generates the element referenced by the Value property. At export it resolves
 * that reference again, and the element's TestConditionSet plug writes its conditions into the
 * interaction's test_globals list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.ImmediateInteractions;
using StandardContent.MixerInteractions;
using StandardContent.SocialInteractions;
using StandardContent.TestConditions;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(ImmediateInteraction))]
	[AcceptedByElement(typeof(MixerInteraction))]
	[AcceptedByElement(typeof(SocialInteraction))]
	public class InteractionGlobalTest : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
	{
		public override string Label { get; } = "Global Test Condition Set";

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(delegate(BuildScript script)
			{
				ElementMethods.GenerateElement(script.Compo, "Value");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				TunableList list = script.Tuning.Get<TunableList>("test_globals");
				component.GetNearestAncestor<Element>(false);
				// The schema limits Value to TestConditionSet references, which is why the plug
				// below is cast to that type.
				Element referencedElement = GeneratedElementGetter.GetReferencedElement(PropertyMethods.GetObjectProp(component, "Value"));
				TestConditionSet testConditionSet = referencedElement.Plug as TestConditionSet;
				// The same test_globals list is passed both directly and inside the export
				// parameters, so the set's conditions are written into the interaction's global
				// tests.
				TestConExportParams parameter = new TestConExportParams(list);
				testConditionSet.ExportTestCons(referencedElement, list, parameter);
			});
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Only TestConditionSet elements can be picked for this reference.
			schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet))
			{
				Label = "Value"
			});
		}
	}
}
