/*
 * Plug for a component, accepted by every element, that asks for a number of clones of its
 * element. For the build it supplies SnippetBuildScript, which makes the clones and records them
 * in flags on the component. GetClones reads those flags back, so it yields elements only after
 * that build has run. Clone returns null for any input.
 */
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using System.Collections.Generic;

namespace Constructor.Components.SpecialComponents
{
	[AcceptedByAllElements]
	public class IsSnippetComponentPlug : StandardCompoPlug, ICompoWithCloneAction, ILegacyBuildableCompo
	{
		public Component Clone(Component sourceComponent, IHasCompos targetParent)
		{
			return null;
		}

		public BuildScript GetBuildScript(Component compo, object parameter)
		{
			return new SnippetBuildScript();
		}

		/// <summary>
		/// Reads Snippet_Element0 up to Number minus one; for example, Number 3 yields the elements
		/// stored in Snippet_Element0, 1 and 2. The count comes from the current Number, not from
		/// the stored Snippet_ElementCount.
		/// </summary>
		public static IEnumerable<Element> GetClones(Component snippetCompo, Component compo)
		{
			long numberOfClones = snippetCompo.GetValueAsInt64("Number");

			for (int i = 0; i < numberOfClones; i++)
			{
				SerializableNodeReference element = (SerializableNodeReference)Flag.Get(snippetCompo, $"Snippet_Element{i}").Value;
				yield return (Element)element.Node;
			}
		}

		public static Component GetEnabledComponent(IHasCompos parent)
		{
			// Only enabled components with this plug are considered.
			return parent.GetFirstCompo(CompoPlugReg.Get<IsSnippetComponentPlug>(), true);
		}

		protected override void OnSetup(PropSchema schema)
		{
			// A minimum of 0 keeps the clone count non-negative, and 0 produces no clones.
			schema.Add("Number", new IntegarPlug()
			{
				Label = "Number of Clones",
				DefaultValue = 0,
				Minimum = 0
			});
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component exists, instead of exporting one element, Mod Constructor will generate multiple identical copies. If the element is referenced in a list, then all copies will be added. If the element is referenced anywhere that doesn't support multiple values, Mod Constructor will display an error when exporting. THIS IS AN EXPERIMENTAL FEATURE and may contain unknown bugs.");
		public override string GroupLabel { get; } = "Export Modifiers";
		public override string Label { get; } = "Is Snippet (EXPERIMENTAL)";
	}
}
