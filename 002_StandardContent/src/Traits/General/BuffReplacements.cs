/*
 * Lets a trait map original buffs to replacement buffs and writes each mapping into the trait's
 * buff_replacements tuning list. OnSetup declares a Values list. Each Value entry holds an
 * Original buff reference, a Replacement reference managed by the shared RefHandler, a reason
 * override text and a priority option. OnBuild passes every entry to RefHandler so its Replacement
 * reference gets built. OnExport later reads the same entries back and skips any whose Original
 * reference yields no export string.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Buffs.General;
using StandardContent.Shared.Utilities;
using StandardContent.Traits.Enums;

namespace StandardContent.Traits.General;

[AcceptedByElement(typeof(Trait))]
public class BuffReplacements : StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Buff Replacements";

    protected override void OnBuild(Component compo, object parameter)
    {
        foreach (var valuesCompo in CompoFinderUtil.GetComposInCollection(compo, "Values"))
        {
            RefHandler.OnBuild(valuesCompo);
        }
    }

    protected override void OnSetup(PropSchema schema)
    {
        schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions { ShouldAutoBuild = true }));
    }

    public void OnExport(ExportScriptParams args, object parameter)
    {
        string? originalKey = null;
        
        foreach (var valuesCompo in CompoFinderUtil.GetComposInCollection(args.Compo, "Values"))
        {
            // Entries whose Original reference cannot produce a single export string are skipped
            // entirely, so no half-filled tuple is appended to buff_replacements.
            if (RefPlug.GetSingleExportString(PropGetter.GetObject(valuesCompo, "Original"), out originalKey) is false)
            {
                continue;
            }
            // Each surviving entry appends one tuple: the key is the original buff, and the value
            // tuple carries the replacement, the priority and the reason.
            var entry = args.Tun.Get<TunableList>("buff_replacements").Add<TunableTuple>();
            entry.Set<TunableBasic>("key", originalKey);
            var value = entry.Get<TunableTuple>("value");
            value.Set<TunableBasic>("buff_type", PropGetter.GetObject(valuesCompo, "Replacement"));
            value.Set<TunableEnum>("buff_replacement_priority", GetPriorityValue(valuesCompo));
            // buff_reason is written as a variant under its enabled option, taking the
            // ReasonOverride text.
            value.SetVariant<TunableBasic>("buff_reason", PropGetter.GetObject(valuesCompo, "ReasonOverride"), "enabled");
        }
    }

    private static string? GetPriorityValue(Component compo)
    {
        // Hardcoded because 0 is default, so it can be ignored.
        var value = PropGetter.GetValueAsObject(compo, "Priority");
        // Only option value 1 maps to a tuning name, so 1u gives "GENDER" and 0u or any other
        // value gives null.
        return value is 1u ? "GENDER" : null;
    }

    /// <summary>
    /// Shared by the outer component and Value. Value.OnSetup adds its schema and OnBuild builds it
    /// under the Replacement property id, with new references by default and the duration and
    /// emotion options included.
    /// </summary>
    public static BuffRefHandler RefHandler { get; } = new()
    {
        DefaultRefType = RefTypes.New,
        IncludeOptions = BuffRefHandlerFlags.IncludeDuration | BuffRefHandlerFlags.IncludeEmotion |
                         BuffRefHandlerFlags.IncludeEmotionCategory,
        PropId = "Replacement",
        PropLabel = "Replacement"
    };
    
    public class Value : ListValueComponentPlug
    {
        protected override string GenerateLabel(Component compo)
        {
            // The label joins the two reference labels with an arrow, so references labelled A and
            // B show as "A->B".
            return RefPlug.GenerateLabel(PropGetter.GetObject(compo, "Original")) + "->" +
                   RefPlug.GenerateLabel(PropGetter.GetObject(compo, "Replacement"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Original", typeof(Buff))
            {
                Label = "Original",
                ShouldAutoBuild = true,
                DefaultType = RefTypes.Input
            });
            schema.Add(RefHandler.OnSetupSchema());

            schema.Add("ReasonOverride", new TextPlug("Reason Override"));
            // Priority defaults to option 0, which GetPriorityValue turns into null on export.
            schema.Add("Priority", OptionPlug.CreateFromEnum("Priority", typeof(BuffReplacementPriority), 0u));
        }
    }
}
