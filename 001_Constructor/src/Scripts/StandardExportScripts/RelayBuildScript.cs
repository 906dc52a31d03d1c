using System;

namespace Constructor.Scripts.StandardExportScripts
{
    /// <summary>
    /// A build script whose Run is the given action, for plugs that write their build inline.
    /// </summary>
    public class RelayBuildScript : BuildScript
    {
        private readonly Action<BuildScript> action;

        public RelayBuildScript(Action<BuildScript> action)
        {
            this.action = action;
        }

        protected override void Run()
        {
            action(this);
        }
    }
}
