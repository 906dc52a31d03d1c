/*
 * Scales the emotion weight of buff clones made by the Is Snippet component. At build time it
 * finds the enabled snippet component on the parent element and walks the clones that component
 * made. Each clone's BuffEmotion weight is multiplied by the clone's 1-based position. Clone
 * returns null for every input.
 */
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Buffs.General;

namespace StandardContent.Buffs.ExportModifiers
{
	[AcceptedByElement(typeof(Buff), Priority = -1)]
	public class BuffEmotionIncreaser : StandardCompoPlug, ICompoWithCloneAction
    {
        public override BuildScript GetBuildScript(
            Component component,
            object parameter)
        {
            return new BaseBuildScript();
        }

        protected class BaseBuildScript : BuildScript
        {
            protected override void Run()
            {
                var comp = IsSnippetComponentPlug.GetEnabledComponent(Compo.GetParentElement());
                // Without an enabled snippet component there are no clones to adjust, so the build
                // does nothing.
                if (comp == null) return;

                var elements = IsSnippetComponentPlug.GetClones(comp, Compo).ToList();
                // count starts at 1, so the first clone keeps its weight. For example, a weight of
                // 3 becomes 3, 6 and 9 across three clones.
                var count = 1;
                foreach (var element in elements)
                {
                    var emotionComp =
                        CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<BuffEmotion>());
                    PropGetter.SetGenValue(emotionComp, "Weight",
                        PropGetter.GetValueAsInt64(emotionComp, "Weight") * count);
                    count++;
                }
            }
        }

        public Component Clone(Component sourceComponent, IHasCompos targetParent) => null;

        public override string GroupLabel { get; } = "Export Modifiers";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            @"If this component is added, the emotion weight will be multiplied on all clones generated using the ""Is Snippet"" component except the first.");

        public override string Label { get; } = "Emotion Increaser";
    }
}
