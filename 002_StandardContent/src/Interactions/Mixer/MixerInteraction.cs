/*
 * Declares the mixer interaction element type. Building and exporting pass straight to the shared
 * root component builder and export manager, so the components attached to the element produce all
 * of the tuning. The only type-specific data is the tuning class, instance type and module that
 * GetTuningTypeInfo reports.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
namespace StandardContent.Interactions.Mixer;
public class MixerInteraction : TuningPlug
{
    public override string GroupLabel { get; } = "Subordinate Types";
    public override string Label { get; } = "Mixer Interaction";
    public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

    public override List<string> PresetDirs { get; } = new ()
    {
        "MixerInteraction"
    };

    /// <summary>
    /// Nothing is set up on creation, whether or not the element is generated.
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

    /// <summary>
    /// These three strings identify the tuning class the exported instance is written as and the
    /// module that defines it.
    /// </summary>
    protected override TuningTypeInfo GetTuningTypeInfo(Element element)
    {
        return new TuningTypeInfo
        {
            Class = "MixerInteraction", 
            InstanceType = "interaction", 
            Module = "interactions.base.mixer_interaction",
        };
    }
}
