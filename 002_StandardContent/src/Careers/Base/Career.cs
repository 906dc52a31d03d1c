/*
 * Defines the career tuning element. When a user creates one, it seeds default components: an info
 * component whose name is the element's label, one company name entry, PTO and career type. On
 * build it hands off to the shared root builder. On export it writes fixed career tunables, lets
 * every component export into both the tuning and a SimData handler, fills in PTO defaults, and
 * then queues the SimData stream as its own resource keyed by the tuning's instance key.
 */
namespace StandardContent.Careers.Base
{
    using System.Collections.Generic;
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Elements;
    using Constructor.HelpPages;
    using Constructor.Registry;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;
    using StandardContent.Careers.Base.General;

    public class Career : TuningPlug
    {
        public override bool IsFnv32 { get; } = true;

        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

        public override string GroupLabel { get; } = "2: Intermediate";

        public override string Label { get; } = "Career";

        public override List<string> PresetDirs { get; } = new()
        {
            "Career"
        };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements return here, so none of the default components below are created
            // for them.
            if (isGenerated)
            {
                return;
            }
            element.CreateUserCompo(CompoPlugReg.Get<CareerInfo>()).GetObject("Name")!
                .Value = element.Label;
            // Seeds exactly one company name from the label, so a career labeled "Doctor" starts
            // with the entry "The Doctor Company".
            element.CreateUserCompo(CompoPlugReg.Get<CareerCompanyNames>()).GetCollection("Values")!
                .CreateUserCompo(CompoPlugReg.Get<CareerCompanyNames.Value>()).GetObject("Value")!
                .Value = $"The {element.Label} Company";
            element.CreateUserCompo(CompoPlugReg.Get<CareerPTO>());
            element.CreateUserCompo(CompoPlugReg.Get<CareerType>());
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            var simDataHandler = new SimDataHandler("SimData/Career.data");
            tuning.Set<TunableBasic>("available_for_club_criteria", "True");
            tuning.Set<TunableEnum>("career_category", "Work");
            ExportManager.ExportComponents(element, tuning, simDataHandler);
            // This runs after ExportComponents, so it only fills gaps. If no component wrote
            // initial_pto, the career exports 0 initial PTO and also sets disable_pto to True.
            if (!tuning.IsTunableSet("initial_pto"))
            {
                tuning.Set<TunableBasic>("initial_pto", "0");
                tuning.Set<TunableBasic>("disable_pto", "True");
            }
            // The stream is queued only after the components have written into it. The last key
            // part is the FNV24 hash of the instance type "career", taken from GetTuningTypeInfo.
            ExportManager.Current.QueueTGIResource(simDataHandler.Stream, 0x545AC67Au, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Class = "Career",
                InstanceType = "career",
                Module = "careers.career_tuning"
            };
        }
    }
}
