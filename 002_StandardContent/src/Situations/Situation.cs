/*
 * Defines the Situation element, which always exports as a simple situation. When a user creates
 * one, OnCreate fills it with a default set of components, including a standard situation, a
 * social event configuration and two venue entries. Building and exporting then pass over whatever
 * components the element holds at that time.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Situations.General;
using StandardContent.Situations.SocialEvents;
using StandardContent.Situations.Types;

namespace StandardContent.Situations
{
    public class Situation : TuningPlug, IBuildableElement
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("Situations");

        public override string GroupLabel { get; } = "3: Advanced";

        public override string Label { get; } = "Situation";

        public override List<string> PresetDirs { get; } = new List<string> { "Situation" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements skip the defaults, so only elements a user creates directly get
            // the starter components.
            if (isGenerated)
            {
                return;
            }

            var info = GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SituationInfo>(), null);
            // Copies the element's label into the info component's Name, so a new situation starts
            // named after itself.
            PropertyGetter.GetObjectProp(info, "Name", true).Value = element.Label;

            GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SituationCost>(), null);
            GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SituationMaxParticipants>(), null);
            GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SituationDuration>(), null);
            GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SimpleSituation>(), null);
            // Because SocialEventConfig is added by default, jobs in a new situation count as
            // user-facing in SimpleSituation and get the extra job components when built.
            GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SocialEventConfig>(), null);

            var venues = PropertyMethods.GetCollectionProp(
                GeneralCompoGetter.UserCreate(element, CompoPlugReg.Get<SituationVenues>(), null),
                "Values");

            // Each venue entry is created inside the "Values" collection and then given a fixed
            // reference text. The two entries are independent and are added in this order.
            var residential = GeneralCompoGetter.UserCreate(venues, CompoPlugReg.Get<SituationVenues.Value>(), null);
            RefSetterUtil.SetUserInput(PropertyMethods.GetObjectProp(residential, "Value", true), "28614 <<< Residential");

            var generic = GeneralCompoGetter.UserCreate(venues, CompoPlugReg.Get<SituationVenues.Value>(), null);
            RefSetterUtil.SetUserInput(PropertyMethods.GetObjectProp(generic, "Value", true), "9279 <<< Generic");
        }

        void IBuildableElement.Build(Element element)
        {
            // Building is handed entirely to the root component builder, so each component's own
            // build script decides what gets generated.
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, Constructor.Tuning.Tuning tuning)
        {
            ExportManager.ExportComponents(element, tuning, null, null);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // These three fixed strings set the tuning class, instance type and module for every
            // situation, whatever components it holds.
            return new TuningTypeInfo
            {
                Class = "SituationSimple",
                InstanceType = "situation",
                Module = "situations.situation_simple"
            };
        }
    }
}
