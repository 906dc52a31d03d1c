/*
 * Defines the Situation/Social Event element type. When a user creates one, it is filled with a
 * starter set of components. Export is handed to those components, and the tuning class and module
 * come from the SituationType component on the element, if there is one. Without a type component
 * the element exports as SituationSimple from situations.situation_simple.
 */
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Tuning;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.HelpPages;
using StandardContent.Situations.Base.General;
using StandardContent.Situations.Base.Types;
using StandardContent.Situations.Base.SocialEvents;
using System.Collections.Generic;
using System.Linq;

namespace StandardContent.Situations.Base
{
    public class Situation : TuningPlug
    {
        public override HelpInfo HelpInfo { get; }= HelpInfo.CreateWithPageOnly("Situations");
        public override string GroupLabel { get; }= "2: Intermediate";
        public override string Label { get; }= "Situation/Social Event";
        public override List<string> PresetDirs { get; } = new List<string>() {@"Situation"};

        /// <summary>
        /// Generated elements return at once and get none of these defaults; only user-created ones
        /// are seeded. The SituationInfo Name is set to the element's label. Then the cost,
        /// participant, duration, simple type, social event and venue components are added, and the
        /// venue component gets two entries with fixed inputs.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
            if (isGenerated)
                return;

            PropGetter
                .GetObject(
                    CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SituationInfo>()),
                    "Name")
                .Value = element.Label;

            CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SituationCost>());
            CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SituationMaxParticipants>());
            CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SituationDuration>());
            CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SimpleSituation>());
            CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SocialEventConfig>());
            
            // The venue component is created first so that its Values collection exists. Each of
            // the two entries below is added to that collection and its Value is given a user
            // input string.
            var venues = PropGetter.GetCollection(
                CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<SituationVenues>()),
                "Values"
            );
            
            InputRefType.SetUserInput(
                PropGetter.GetObject(
                    CompoCreatorUtil.CreateUserCompo(venues, CompoPlugReg.Get<SituationVenues.Value>()),
                    "Value"),
                "28614 <<< Residential");
            
            InputRefType.SetUserInput(
                PropGetter.GetObject(
                    CompoCreatorUtil.CreateUserCompo(venues, CompoPlugReg.Get<SituationVenues.Value>()),
                    "Value"),
                "9279 <<< Generic");
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        /// <summary>
        /// Starts from the SituationSimple defaults and returns them unchanged when no export is
        /// running (ExportManager.Current is null) or the element has no SituationType component.
        /// Otherwise the first type component's TunableClass and TunableModule replace Class and
        /// Module, while InstanceType stays situation. For example, an element with
        /// ActiveCareerSituation exports as CareerEventSituation from
        /// careers.career_event_situation.
        /// </summary>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            var info = new TuningTypeInfo()
            {
                Class = "SituationSimple",
                InstanceType = "situation",
                Module = @"situations.situation_simple"
            };
            
            if(ExportManager.Current == null)
                return info;
            
            var types = element
                .GetComposThatImplement<Types.SituationType>()
                .ToList();
            var comp = types.FirstOrDefault();
            
            // More than one type component is logged as an error, but the first one is still used.
            if (types.Count() > 1)
                ExportManager.Current.LogError(element, "There are multiple type components when only one is allowed.");
            
            if (comp == null)
                return info;

            var type = (SituationType)comp.Plug;
            
            info.Class = type.TunableClass;
            info.Module = type.TunableModule;

            return info;
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }

    }
}
