/*
 * Base class for outcome export scripts: when it runs, it reports an error naming the enclosing
 * element if the outcome tunable is already set.
 */
using Constructor.Elements;
using Constructor.Scripts;

namespace StandardContent.InteractionsShared
{
	public abstract class InteractionOutcomeScript : ExportScript
	{
		protected override void Run()
		{
			if (Tuning.IsTunableSet("outcome"))
			{
				ExportManager.Current.ErrorMessages.Add(string.Format("There are multiple outcome components on the Element {0}", Compo.GetNearestAncestor<Element>(false).Label));
			}
		}
	}
}
