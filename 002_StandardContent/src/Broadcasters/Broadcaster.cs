/*
 * Defines the broadcaster element type. Building is handed to RootComponentBuilder, and export
 * writes the element's components into the tuning header through ExportManager. The tuning type
 * info names the class "Broadcaster", the instance type "broadcaster" and the module
 * "broadcasters.broadcaster".
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Interfaces;

namespace StandardContent.Broadcasters;

public class Broadcaster : TuningPlug
{
    public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
    public override string Label { get; } = "Broadcaster";
    public override string GroupLabel { get; } = "Subordinate Types";
    public override List<string> PresetDirs { get; } = new List<string> { "Broadcaster" };
    /// <summary>
    /// The body is empty, so creating a broadcaster adds no components at this point, whether or
    /// not it was generated.
    /// </summary>
    public override void OnCreate(Element element, bool isGenerated)
    {
    }

    protected override void OnBuild(Element element)
    {
        RootComponentBuilder.Invoke(element);
    }

    protected override void Export(Element element, TuningHeader tuning)
    {
        ExportManager.ExportComponents(element, tuning);
    }

    protected override TuningTypeInfo GetTuningTypeInfo(Element element)
    {
        return new TuningTypeInfo { Class = "Broadcaster", InstanceType = "broadcaster", Module = "broadcasters.broadcaster" };
    }
}
