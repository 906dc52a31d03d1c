/*
 * Declares the loot element type, which holds a list of loot actions. Its components build and
 * export it. Building goes through the explicit IBuildableElement.Build rather than an OnBuild
 * override. Export hands the element and its tuning to the export manager, whose components then
 * add their entries to that tuning. The help page is a named page, and the preset directory is
 * "Loot".
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning.Instances;

namespace StandardContent.Loot;

public class Loot : TuningPlug, IBuildableElement
{
    public override string GroupLabel { get; } = "Subordinate Types";
    public override string Label { get; } = "Loot";
    public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("LootsHelp");

    public override List<string> PresetDirs { get; } = new ()
    {
        "Loot"
    };

    public override void OnCreate(Element element, bool isGenerated)
    {
    }
    
    /// <summary>
    /// The explicit interface implementation means Build is reachable only through an
    /// IBuildableElement reference.
    /// </summary>
    void IBuildableElement.Build(Element element)
    {
        RootComponentBuilder.Invoke(element);
    }
    protected override void Export(Element element, Tuning.Tuning tuning)
    {
        ExportManager.ExportComponents(element, tuning);
    }

    /// <summary>
    /// Exported loot is written as an "action" instance of the LootActions class.
    /// </summary>
    protected override TuningTypeInfo GetTuningTypeInfo(Element element)
    {
        return new TuningTypeInfo
        {
            Class = "LootActions",
            InstanceType = "action",
            Module = "interactions.utils.loot",
        };
    }
}
