/*
 * Exports a mixer interaction whose outcome plays one animation and shows a balloon from one
 * category. OnExport walks and creates nested tuning nodes, switching each variant to the branch
 * it then fills. The animation reference therefore ends up under outcome, single, actions,
 * animation_ref, enabled, factory. The export also writes fixed values for the sub-action weight,
 * target type and visibility.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Balloons;
using StandardContent.Interactions.Mixer;

namespace StandardContent.Shared.Outcomes
{
    [AcceptedByElement(typeof(MixerInteraction))]
    public class SimpleAnimationOutcome : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            var actions = args.Tun
                .Set<TunableVariant>("outcome", "single")
                .Get<TunableTuple>("single")
                .Get<TunableTuple>("actions")
                .Set<TunableVariant>("animation_ref", "enabled")
                .Get<TunableTuple>("enabled");

            actions.Set<TunableBasic>("factory", PropGetter.GetObject(args.Compo, "Animation"));

            // Adds exactly one balloon override entry. Add with a null name appends an unnamed
            // tuple, which the chain then fills.
            var balloon = actions.Get<TunableTuple>("overrides")
                .Set<TunableVariant>("balloons", "enabled")
                .Get<TunableList>("enabled")
                .Add<TunableTuple>((string)null);

            // The single balloon choice selects the balloon_category branch of its item variant
            // and stores the referenced category there.
            balloon.Get<TunableList>("balloon_choices")
                .Add<TunableTuple>((string)null)
                .Set<TunableVariant>("item", "balloon_category")
                .Set<TunableBasic>("balloon_category", PropGetter.GetObject(args.Compo, "BalloonCategory"));

            // Targets the balloon at the actor.
            balloon.Get<TunableList>("balloon_target")
                .Add<TunableEnum>("Actor");

            // Every export writes the same base weight of 2, the OBJECT target type and visible
            // False, whatever the component's properties hold.
            args.Tun.Get<TunableTuple>("sub_action")
                .Set<TunableBasic>("base_weight", "2");
            args.Tun.Set<TunableEnum>("target_type", "OBJECT");
            args.Tun.Set<TunableBasic>("visible", "False");
        }
        protected override void OnSetup(PropSchema schema)
        {
            // Animations default to a new element and are built automatically. The balloon
            // category keeps the default reference type.
            schema.Add(new RefSchemaItemCreator("Animation", typeof(Animation))
            {
                ShouldAutoBuild = true,
                DefaultType = RefTypes.New
            });
            schema.Add(new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory))
            {
                ShouldAutoBuild = true
            });
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "■ Outcomes";
        public override string Label { get; } = "Simple Animation Outcome";
    }
}
