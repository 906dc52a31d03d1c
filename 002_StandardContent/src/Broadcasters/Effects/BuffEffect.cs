/*
 * Buff effect component for broadcasters, and one element can hold several. Building runs the
 * shared buff reference handler and then builds the test condition set components. Exporting uses
 * BaseExportScript, which adds a "buff" variant to the effects list and lets the handler write the
 * buff into it. The base class then adds the test condition sets to that variant's "tests". The
 * schema pairs the handler's buff property with a list of test condition sets.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared.Utilities;
using StandardContent.TestConditions;
using Constructor.PropertyNodes.Plugs.References;

namespace StandardContent.Broadcasters.Effects;

[AcceptedByElement(typeof(Broadcaster))]
public class BuffEffect : StandardCompoPlug, ILegacyExportableTuningCompo
{
    /// <summary>
    /// One static handler serves schema setup, building and export, so the "Buff" property it
    /// declares is the one it later builds and exports. It defaults to an existing buff reference
    /// and also offers reason and emotion options.
    /// </summary>
    public static BuffRefHandler RefHandler { get; } = new BuffRefHandler
    {
        IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion,
        DefaultRefType = RefTypes.Existing,
        PropId = "Buff",
        PropLabel = "Buff"
    };

    public override bool AllowMultiple { get; } = true;
    public override string Label { get; } = "Buff";
    public override string GroupLabel { get; } = "Effects";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The target Sim will receive a buff while the broadcaster is active, which will be removed once it is no longer active.");

    public override string Notice { get; } = $"Note: For broadcaster effects (including test conditions), the \"Actor\" is the participant receiving " +
                                             $"the broadcaster and the \"TargetSim\" is the one receiving it. This is the way the game is programmed.";

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new BaseExportScript();
    }

    public override BuildScript GetBuildScript(Component component, object parameter = null)
    {
        return new RelayBuildScript(script =>
        {
            RefHandler.OnBuild(script);
            
            PropertyMethods.BuildCollectionCompos(script, "TestConditionSets");
        });
    }
    
    protected override void OnSetup(PropSchema schema)
    {
        schema.Add(RefHandler.OnSetupSchema());
        // Auto-build is off for this list, because GetBuildScript builds the "TestConditionSets"
        // collection itself.
        schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>(
            "TestConditionSets", "At least one test condition set must pass to take effect. " +
                                 "Only one set is required to pass, but all conditions within that set must pass.",
                shouldAutoBuild: false));
    }

    protected class BaseExportScript : BroadcasterEffectExportScript
    {
        protected override TunableTuple GetActionTunable(TunableList listTunable)
        {
            // Each export adds a new "buff" variant to the effects list, so every BuffEffect
            // component becomes its own entry.
            return listTunable.AddVariant<TunableTuple>("buff");
        }

        protected override void Run(TunableTuple actionTunable)
        {
            RefHandler.OnExport(this, actionTunable);
        }
    }
}
