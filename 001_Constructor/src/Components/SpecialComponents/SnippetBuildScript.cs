/*
 * Build step for the snippet component. It clones the parent element Number times, builds each
 * clone, stores clone i in the flag Snippet_Element{i}, and finally stores the total in
 * Snippet_ElementCount.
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

namespace Constructor.Components.SpecialComponents
{
	public class SnippetBuildScript : BuildScript
	{
		protected override void Run()
		{
			long numberOfClones = Compo.GetValueAsInt64("Number");
			Element source = Compo.GetParentElement();
			int currentElementCount = 0;

			for (int i = 0; i < numberOfClones; i++)
			{
				// Each clone is given its index, and the source element also serves as its parent.
				var element = new ElementCloner { Parent = source, Source = source, Index = i }.Clone();
				BuildManager.Active.BuildElement(element);
				Flag.Get(Compo, $"Snippet_Element{i}").Value = new SerializableNodeReference(element);
				currentElementCount++;
			}

			// Equals Number once the loop completes.
			Flag.Get(Compo, $"Snippet_ElementCount").Value = currentElementCount;
		}
	}
}
