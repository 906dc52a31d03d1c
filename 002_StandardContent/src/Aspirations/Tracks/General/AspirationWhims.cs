/*
 * Whim component for aspiration tracks. Its behavior comes from WhimsCompoBase, with only help
 * text, priority and cooldown set here.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Tracks.General
{
  [AcceptedByElement(typeof(AspirationTrack), 0)]
  public class AspirationWhims: WhimsCompoBase
  {
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component lets you add whims that Sims may receive if the Sim has the aspiration.");

    public override int Priority { get; } = -1; //want to override the base
    /// <summary>
    /// There is no initializer, so the cooldown is always the int default of 0.
    /// </summary>
    public override int CooldownTimer { get; }
  }
}
