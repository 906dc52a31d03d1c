using System;

namespace Constructor.Scripts.StandardExportScripts
{
    /// <summary>
    /// An export script whose Run is the given action, for plugs that write their export inline.
    /// </summary>
    public class RelayExportScript : ExportScript
    {
        private readonly Action<ExportScript> action;

        public RelayExportScript(Action<ExportScript> action)
        {
            this.action = action;
        }

        protected override void Run()
        {
            action(this);
        }
    }
}
