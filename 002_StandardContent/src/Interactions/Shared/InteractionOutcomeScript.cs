/*
 * Base export script for outcome components. Its Run logs an export error naming the parent
 * element when outcome is already set on the tuning; SocialExportScript calls it first.
 */
using Constructor.Scripts;

namespace StandardContent.Interactions.Shared
{
    public abstract class InteractionOutcomeScript : ExportScript
    {
        protected override void Run()
        {
            if (this.Tuning.IsTunableSet("outcome"))
            {
                ExportManager.Current.LogError(this.Compo, "There are multiple outcome components on the Element " + this.Compo.GetParentElement().Label);
            }
        }
    }
}
