/*
 * Shared schema items and export helpers for loot action components. The Create methods give each
 * action the same Chance, Ignore Global Tests and test condition set properties. The Handle
 * methods read those properties back during build and export and write them into the action's
 * tuple. The test condition export also merges in a GlobalLootTestConditions component found on
 * the nearest ancestor element, unless the action sets IgnoreGlobalTests.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.CustomValues;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Loot;
using StandardContent.Loot.Global;
using StandardContent.TestConditions;
namespace StandardContent.Loot;

public static class LootUtil
{
    /// <summary>
    /// Chance runs from 0 to 100 in steps of 10 and defaults to 100. The chance export treats 100
    /// as its "no custom chance" value.
    /// </summary>
    public static PropSchemaItem CreateChanceSchemaItem()
    {
        return new PropSchemaItem("Chance", new IntegarPlug
        {
            DefaultValue = 100,
            Minimum  = 0,
            Maximum = 100,
            Label = "Chance",
            Increment = 10
        });
    }

    public static PropSchemaItem CreateIgnoreGlobalTestSchemaItem()
    {
        return new PropSchemaItem("IgnoreGlobalTests", new BooleanPlug
        {
            Label = "Ignore Global Test Conditions",
        });
    }

    public static PropSchemaItem CreateTestConditionsSchemaItem<T> () where T : TestConditionSetReference
    {
        return TestConditionListUtil.CreateSchemaItem<T>("TestConditionSets", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.");
    }

    /// <summary>
    /// Every loot action adds its entry to this "loot_actions" list in the element's tuning.
    /// </summary>
    public static TunableList GetListTunable(ExportScript script)
    {
        return script.Tuning.Get<TunableList>("loot_actions");
    }

    /// <summary>
    /// Only a value other than 100 is written. For example, 70 sets chance/base_chance to the
    /// Chance property, while 100 leaves the tuple without a chance entry.
    /// </summary>
    public static void HandleChancePropertyExport(ExportScript script, TunableTuple tupleTunable)
    {
        bool chanceIsCustom = script.Compo.GetInt32Value("Chance") != 100;

        // Return early if there's no need to export the chance
        if (chanceIsCustom == false)
            return;

        tupleTunable.Get<TunableTuple>("chance").Set<TunableBasic>("base_chance", script.Compo.GetObjectProp("Chance"));
    }

    public static void HandleTestConditionPropertyBuild(BuildScript script)
    {
        PropertyMethods.BuildCollectionCompos(script, "TestConditionSets");
    }

    /// <summary>
    /// There are three cases. With no sets and IgnoreGlobalTests on, nothing is written. With no
    /// sets and it off, only the global conditions are written. With sets present, each set is
    /// exported into "tests", and the global Value property is passed as a merged property unless
    /// IgnoreGlobalTests is on.
    /// </summary>
    public static void HandleTestConditionsExport(ExportScript script, TunableTuple tupleTunable)
    {
        bool ignoreGlobalTests = script.Compo.GetBoolValue("IgnoreGlobalTests");
        
        // EARLY RETURN #1 : There are no property tests
        if (script.CollectionHasComponents("TestConditionSets") == false)
        {
            // EARLY RETURN #2 : There are no property tests AND global tests shouldn't be exported
            if(ignoreGlobalTests == true)
                return;

            ExportGlobalTestConditionsOnly(script, tupleTunable);
            return;
        }

        TunableList globalTestsList = tupleTunable.Get<TunableList>("tests");
        
        PropertyMethods.ExportCollectionCompos(script, "TestConditionSets", new TestConExportParams(globalTestsList)
        {
            MergedConProps = ignoreGlobalTests == true ? null : GetMergedConditionProperties(script)
        });
    }

    /// <summary>
    /// Adds one inner list to "tests" as a single condition set. It then exports into that list the
    /// components of the element that the global component's Value references. If no global
    /// component exists, it returns before adding anything.
    /// </summary>
    private static void ExportGlobalTestConditionsOnly(ExportScript script, TunableTuple tupleTunable)
    { 
        var globalCompo = GetGlobalTestComponent(script);
        if (globalCompo == null)
            return;

        TunableList globalTestsList = tupleTunable.Get<TunableList>("tests").Add<TunableList>();
        
        var refElement = globalCompo.GetObjectProp("Value").GetReferencedElement();
        if (refElement == null)
            return;
            
        ExportManager.ExportComponents(refElement, globalTestsList);
    }

    /// <summary>
    /// Searches the nearest ancestor Element for the first GlobalLootTestConditions component. The
    /// result can be null.
    /// </summary>
    private static Constructor.NodeBases.ProjectOrProjectNode GetGlobalTestComponent(ExportScript script)
        => script.Compo.GetNearestAncestor<Constructor.Elements.Element>().GetFirst(true, CompoPlugReg.Get<GlobalLootTestConditions>());

    /// <summary>
    /// Returns null when there is no global component, so MergedConProps is null both in this case
    /// and when IgnoreGlobalTests is set.
    /// </summary>
    private static IEnumerable<ObjectProperty> GetMergedConditionProperties(ExportScript script)
    {
        var globalCompo = GetGlobalTestComponent(script);
        if (globalCompo == null)
            return null;
        
        return new ObjectProperty[] {globalCompo.GetObjectProp("Value")};
    }
}
