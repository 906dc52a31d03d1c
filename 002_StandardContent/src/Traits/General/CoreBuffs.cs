/*
 * Lets a trait list core buffs and export them into the trait's buffs tuning list. Each Values
 * entry holds one buff reference, and RefHandler handles that reference's schema, build and
 * export. While building, each referenced buff element receives the trait's Name, Description and
 * Icon. These are copied from a sibling TraitInfo component when one exists.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Buffs.General;
using StandardContent.Shared.Utilities;

namespace StandardContent.Traits.General;

[AcceptedByElement(typeof(Trait))]
public class CoreBuffs : StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Core Buffs";

    public override string Notice { get; } = "Most features of a trait are assigned to a Core Buff. You can add features to this trait by adding a Core Buff and clicking \"Open Element: Value\".";

    protected override void OnBuild(Component compo, object parameter)
    {
        foreach (var valuesCompo in CompoFinderUtil.GetComposInCollection(compo, "Values"))
        {
            // The callback runs with each built reference's element. The trait info is found as a
            // sibling of this component, and if the trait has none the buff keeps its own values.
            RefHandler.OnBuild(valuesCompo, (prop, element) =>
            {
                // Give it our metadata (mostly the icon)
                var ourMeta = compo.GetSibling(true, CompoPlugReg.Get<TraitInfo>());
                if (ourMeta is not null)
                {
                    // Takes the buff element's BuffInfo component and copies the three named
                    // properties onto it from the trait info.
                    PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<BuffInfo>()), new[] { "Name", "Description", "Icon" }, ourMeta);
                }
            });
        }
    }

    public void OnExport(ExportScriptParams args, object parameter)
    {
        // The buffs list is fetched once, and RefHandler appends each entry's buff to it.
        var buffs = args.Tun.Get<TunableList>("buffs");

        foreach (var valueCompo in CompoFinderUtil.GetComposInCollection(args.Compo, "Values"))
        {
            RefHandler.OnExport(valueCompo, buffs);
        }
    }
    
    protected override void OnSetup(PropSchema schema)
    {
        schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Buff), ListPlugBuildOptions.AutoBuild));
    }

    /// <summary>
    /// Only the reason option is included here, unlike the handler in BuffReplacements.
    /// </summary>
    public static BuffRefHandler RefHandler { get; } = new()
    {
        IncludeOptions = BuffRefHandlerFlags.IncludeReason
    };
    
    public class Value : ListValueComponentPlug
    {
        public override bool AllowMultiple { get; } = true;
        
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(RefHandler.OnSetupSchema());
        }
    }
}
