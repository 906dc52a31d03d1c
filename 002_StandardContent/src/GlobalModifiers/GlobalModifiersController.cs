/*
 * Element type that holds global modifier components, and it builds nothing itself. Other build
 * code calls Run<T> with its build script. Run<T> scans the project's root elements of this type
 * and collects every component of plug type T in them. Each component decides through ShouldRun
 * whether to apply its Run to that script.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Tuning;
using Constructor.Attributes;
using StandardContent.Shared.Utilities;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes;

namespace StandardContent.GlobalModifiers;

/// <summary>
/// An element plug for holding components that can make global changes that apply to all components of
/// a certain element type.
/// </summary>
public class GlobalModifiersController : ElementPlug
{
    public override string Label { get; } = "Global Modifiers";

    public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple("This element type contains components that can be used to make " +
                                                           "global changes that span the entire mod.");

    public override string GroupLabel { get; } = "3: Advanced";

    public static void Run<T>(BuildScript script) where T : GlobalModifierComponent
    {
        // Elements are matched by plug identity against the registered controller plug. Only root
        // elements that are direct children of the project are searched.
        foreach (RootElement globalCompoElem in ((ProjectOrProjectNode)Project.I).ChildNodes.OfType<RootElement>()
                     .Where(x => x.Plug == ElementPlugReg.Get<GlobalModifiersController>()))
        {
            // The found components are put into a list before any Run call. The loop therefore
            // goes over the components as they were before any modifier ran.
            foreach (Component component in CompoFinderUtil.GetAllCompos(globalCompoElem,
                         true, CompoPlugReg.Get<T>()).ToList())
            {
                GlobalModifierComponent plug = (GlobalModifierComponent)component.Plug;
                if (plug.ShouldRun(component, script))
                    plug.Run(component, script);
            }
        }
    }

    public override void OnCreate(Element element, bool isGenerated) { }
    protected override void OnBuild(Element element) { }

    public override List<string> PresetDirs { get; }
}
