/*
 * The trait tuning element. A trait the user creates starts with info, personality, core buff and
 * age restriction components. On export the SimData file is chosen by whether a personality
 * component is present, the components write into it, and the stream is then queued as a resource.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Traits.General;
using StandardContent.Traits.Restrictions;
using System.Collections.Generic;
using StandardContent.Traits.TraitTypes;

namespace StandardContent.Traits
{
    public class Trait : TuningPlug
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("CreatingATrait");

        public override string GroupLabel { get; } = "1: Beginner";
        public override string Label { get; } = "Trait";
        public override int Priority { get; } = 1;
        public override List<string> PresetDirs { get; } = new List<string>() { "Trait" };

        protected override void OnBuild(Element element)
        {
            element.Invoke();
        }

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements return here, so only user-created traits receive the default
            // components.
            if (isGenerated) return;

            Component traitInfo = element.CreateUserCompo(CompoPlugReg.Get<TraitInfo>());
            // The trait's name field starts out as the element's label.
            traitInfo.GetObject("Name").Value = element.Label;

            element.CreateUserCompo(CompoPlugReg.Get<PersonalityTrait>());
            // Seeds the core buffs list with one entry named after the trait; for a trait labelled
            // "Brave" the entry is "Brave Buff".
            element.CreateUserCompo(CompoPlugReg.Get<CoreBuffs>()).GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<StandardContent.Traits.General.CoreBuffs.Value>(), element.Label + " Buff");
            element.CreateUserCompo(CompoPlugReg.Get<AgeRestrictions>());
        }
        protected override void Export(Element element, TuningHeader tuning)
        {
            string fileName = "SimData/TraitGameplay.data";

            // Traits with a personality component use the Trait data file; all others keep the
            // TraitGameplay one.
            if (element.GetFirstCompo(CompoPlugReg.Get<PersonalityTrait>(), true) != null) fileName = "SimData/Trait.data";

            SimDataHandler handler = new SimDataHandler(fileName);
            element.ExportComponents(tuning, handler);
            // Queued only after ExportComponents, so the stream holds every component's fields.
            ExportManager.Current.QueueTGIResource(handler.Stream, 1415235194u, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }
        protected override TuningTypeInfo GetTuningTypeInfo(Element element) => new TuningTypeInfo()
        {
            Module = "traits.traits",
            Class = "Trait",
            InstanceType = "trait"
        };
    }
}
