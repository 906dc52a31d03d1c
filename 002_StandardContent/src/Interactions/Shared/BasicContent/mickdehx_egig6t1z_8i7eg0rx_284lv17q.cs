/*
 * Provides two animation components. LoopingAnimations is accepted by super interactions and holds
 * an animation list, a balloon category and an IsTimed flag. When built, it generates a hidden
 * mixer interaction for each list entry and gives that mixer either a simple animation outcome
 * with a lockout or a SingleLoopingAnimationTimed component, depending on IsTimed. On export,
 * LoopingAnimations writes staging content that links to those mixers. SingleLoopingAnimationTimed
 * exports the tuning of the mixer it sits in as a hidden looping animation that ends after a time
 * window.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Outcomes;
using StandardContent.Interactions.Super;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Balloons;
using StandardContent.Interactions.Mixer;

namespace StandardContent.Interactions.Shared.BasicContent
{
    [AcceptedByElement(typeof(SuperInteraction), 0)]
    public class LoopingAnimations : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// One entry of the Animations list holds an animation reference, which is auto-built as a
        /// new animation by default. It also holds a hidden MixerInteraction reference that OnBuild
        /// generates and OnExport links to.
        /// </summary>
        public class AnimationValue : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Animation)) { ShouldAutoBuild = true, DefaultType = RefTypes.New });
                
                schema.Add(new RefSchemaItemCreator("MixerInteraction", typeof(MixerInteraction)) { IsHidden = true });
            }
        } // End of class: AnimationValue

        /// <summary>
        /// Each mixer generated here copies the parent's current IsTimed, BalloonCategory and the
        /// entry's Animation.
        /// </summary>
        protected override void OnBuild(Component compo, object parameter)
        {
            foreach (Component val in CompoFinderUtil.GetComposInCollection(compo, "Animations", true))
            {
                val.GenerateElement("MixerInteraction", delegate (Element element, ObjectProp prop)
                {

                    // Untimed: the mixer gets a SimpleAnimationOutcome with this entry's animation
                    // and the parent's balloon category, plus a LockoutTime.
                    if (!PropGetter.GetValueAsBool(compo, "IsTimed"))
                    {
                        Component unownedCompo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<SimpleAnimationOutcome>());
                        PropGetter.SetGenValue(unownedCompo, "Animation", PropGetter.GetObject(val, "Value", true));
                        PropGetter.SetGenValue(unownedCompo, "BalloonCategory", PropGetter.GetObject(compo, "BalloonCategory", true));

                        Component unownedCompo3 = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<LockoutTime>());
                        // The lower and upper bounds are equal, so the lockout range collapses to
                        // a single fixed value.
                        PropGetter.SetGenValue(unownedCompo3, "LowerBound", 2);
                        PropGetter.SetGenValue(unownedCompo3, "UpperBound", 2);
                    }

                    else
                    {
                        // Timed: LowerBound and UpperBound aren't set here, so they keep the
                        // values from SingleLoopingAnimationTimed's own schema, which default to 5
                        // and 15.
                        Component unownedCompo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<SingleLoopingAnimationTimed>());
                        PropGetter.SetGenValue(unownedCompo, "Animation", PropGetter.GetObject(val, "Value", true));
                        PropGetter.SetGenValue(unownedCompo, "BalloonCategory", PropGetter.GetObject(compo, "BalloonCategory", true));
                    }
                    
                    // This runs after either branch, so every generated mixer carries
                    // DisableUserDirected.
                    CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<DisableUserDirected>());
                });
            }
        }

        /// <summary>
        /// Sets basic_content to flexible_length, then its content to staging_content. Under
        /// content_set, affordance_links receives one reference for each Animations entry, read
        /// from that entry's MixerInteraction.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableTuple item = args.Tun.Set<TunableVariant>("basic_content", "flexible_length", null).Get<TunableTuple>("flexible_length");
            TunableList list = item.Get<TunableList>("conditional_actions");

            item.Set<TunableVariant>("content", "staging_content", null).Get<TunableTuple>("staging_content").Get<TunableTuple>("content_set").Get<TunableList>("affordance_links").AddReferenceExportStrings(PropGetter.GetCollection(((ScriptParams)args).Compo, "Animations", true), "MixerInteraction");
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory)) { ShouldAutoBuild = true });
            
            // Each item is an AnimationValue, so every animation added here also carries the
            // hidden MixerInteraction slot.
            schema.Add("Animations", ListPlug.Create(typeof(AnimationValue), typeof(Animation)), null);
            
            // Defaults to false, so new components take the untimed SimpleAnimationOutcome path in
            // OnBuild.
            schema.Add("IsTimed", new BooleanPlug("Is Timed", false));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will play animations with balloons.");

        public override string GroupLabel { get; } = "Actions";

        public override string Label { get; } = "Looping Animations";
    }
    
    public class SingleLoopingAnimationTimed : StandardCompoPlug, IExportableTuningCompo
    {

        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableTuple item = args.Tun.Set<TunableVariant>("basic_content", "looping_animation", null).Get<TunableTuple>("looping_animation");
            item.Get<TunableTuple>("animation_ref").Set<TunableBasic>("factory", PropGetter.GetObject(((ScriptParams)args).Compo, "Animation", true));
            // Enables balloons with one group, which gets a single balloon_category choice and
            // Actor as its target.
            TunableTuple item2 = item.Get<TunableTuple>("animation_ref").Get<TunableTuple>("overrides").Set<TunableVariant>("balloons", "enabled", null).Get<TunableList>("enabled").Add<TunableTuple>(null);
            item2.Get<TunableList>("balloon_choices").Add<TunableTuple>(null).Set<TunableVariant>("item", "balloon_category", null).Set<TunableBasic>("balloon_category", PropGetter.GetObject(((ScriptParams)args).Compo, "BalloonCategory", true));
            item2.Get<TunableList>("balloon_target").Add<TunableEnum>("Actor");

            // Adds one literal conditional action: a time_based condition bounded by the two
            // integer properties, with EXIT_NATURALLY as its action.
            TunableTuple zr = item.Get<TunableList>("conditional_actions").Add<TunableVariant>("literal").Get<TunableTuple>("literal");
            TunableTuple zs = zr.Get<TunableList>("conditions").Add<TunableVariant>("time_based").Get<TunableTuple>("time_based");
            // max_time comes from UpperBound and min_time from LowerBound, which gives 15 and 5
            // with the defaults.
            zs.Set<TunableBasic>("max_time", PropGetter.GetObject(((ScriptParams)args).Compo, "UpperBound", true));
            zs.Set<TunableBasic>("min_time", PropGetter.GetObject(((ScriptParams)args).Compo, "LowerBound", true));
            zr.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");


            // The interaction is weighted at 2, made invisible and unfocused, and its outcome is
            // switched to the single variant down to its loot_list.
            args.Tun.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");

            args.Tun.Set<TunableBasic>("visible", "False");
            args.Tun.Set<TunableVariant>("basic_focus", "disable_focus");
            args.Tun.Set<TunableVariant>("outcome", "single").Get<TunableTuple>("single").Get<TunableTuple>("actions").Get<TunableList>("loot_list");

        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Animation", typeof(Animation)) { ShouldAutoBuild = true, DefaultType = RefTypes.New });
            schema.Add(new RefSchemaItemCreator("BalloonCategory", typeof(BalloonCategory)) { ShouldAutoBuild = true });
            schema.Add("LowerBound", new IntegarPlug() { Label = "Minimum Time", DefaultValue = 5, Minimum = 0 });
            schema.Add("UpperBound", new IntegarPlug() { Label = "Maximum Time", DefaultValue = 15, Minimum = 0 });

        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Plays an animation for a certain amount of time.");

        public override string GroupLabel { get; } = "Actions";

        public override string Label { get; } = "Timed Looping Animation";
    }
}
