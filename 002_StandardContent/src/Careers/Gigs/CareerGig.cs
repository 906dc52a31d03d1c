/*
 * Defines the odd-job gig element, whose tuning is marked for 32-bit FNV hashing. When a user
 * creates one, it starts with three components: gig info, flat pay and odd job, and the info's
 * name is taken from the element's label. Building is handed to RootComponentBuilder. Export
 * writes every attached component into the tuning and then queues a SimData resource that shares
 * the tuning's instance key. GetTuningTypeInfo supplies the class, instance type and module names
 * for that tuning.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Gigs.PayTypes;
using StandardContent.Careers.Gigs.GigTypes;
using System.Collections.Generic;

namespace StandardContent.Careers.Gigs
{
    /// <summary>
    /// The career gig element for this tuning plug.
    /// </summary>
    public class CareerGig : TuningPlug
    {
        public override string Label { get; } = "Odd Job";

        public override string GroupLabel { get; } = "2: Intermediate";

        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple(
            "An odd job that will appear in the \"Find Obb Jobs\" panel if Island Living is installed. Currently, only rabbithole jobs are supported."
        );

        public override bool IsFnv32 { get; } = true;

        public override List<string> PresetDirs { get; } = new List<string> { "CareerGig" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Elements created with isGenerated set get no default components, so only
            // user-created elements are seeded below.
            if (isGenerated) return;

            var gig_info = element.CreateUserCompo(CompoPlugReg.Get<CareerGigInfo>());
            // Seeds the info component's Name with the element label, so a new gig has a display
            // name before any edit.
            gig_info.GetObject("Name", true).Value = element.Label;

            element.CreateUserCompo(CompoPlugReg.Get<CareerGigFlatPay>());
            element.CreateUserCompo(CompoPlugReg.Get<CareerGigOddJob>());
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // The SimData handler is built from a fixed template path, and its stream is the
            // resource queued after the components are exported.
            var handler = new SimDataHandler("SimData/CareerGig.data");

            ExportManager.ExportComponents(element, tuning);
            // The SimData uses the tuning's instance key, which pairs it with the tuning. Its
            // group is the FNV24 hash of the tuning's instance type.
            ExportManager.Current.QueueTGIResource(handler.Stream, 1415235194u, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Class = "RabbitholeGig",
                InstanceType = "career_gig",
                Module = "careers.rabbithole_career_gig"
            };
        }
    }
}
