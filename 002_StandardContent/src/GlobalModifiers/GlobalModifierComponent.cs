/*
 * Base class for global modifier components. The controller calls ShouldRun on each component it
 * finds and calls Run only when ShouldRun returns true. Both methods receive the modifier
 * component and the current build script.
 */
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace StandardContent.GlobalModifiers;

public abstract class GlobalModifierComponent : StandardCompoPlug
{
    protected GlobalModifierComponent() { }

    public abstract void Run(Component globalCompo, BuildScript script);

    public abstract bool ShouldRun(Component globalCompo, BuildScript script);
}
