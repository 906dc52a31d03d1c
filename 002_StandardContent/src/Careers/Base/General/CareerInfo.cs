/*
 * Career component that carries the career's display name and icon and links the career to two
 * generated elements: the work interaction and the starting career track. Build first generates
 * the interaction element. It then generates the track element and fills it in. The track's info
 * component takes Name and Icon from this component, and its levels and overmax components are
 * created and expanded in the editor. Export writes both references into the tuning and the track
 * reference, as an integer, into SimData.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers;
using StandardContent.Careers.Base;
using StandardContent.Careers.Interactions;
using StandardContent.Careers.Tracks;
using StandardContent.Careers.Tracks.General;
using System;

namespace StandardContent.Careers.Base.General
{
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Career Info";

        protected override void OnBuild(Component compo, object parameter)
        {
            PropGetter.GetObject(compo, "CareerInteraction", true).GenerateElement();
            PropGetter.GetObject(compo, "CareerTrack", true).GenerateElement((Action<Element>)(element =>
            {
                Component unownedCompo1 = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerTrackInfo>());
                // Name and Icon are given this component as their generated source, which ties the
                // track's display to the career's own name and icon.
                PropGetter.SetGenValue(unownedCompo1, "Name", compo);
                PropGetter.SetGenValue(unownedCompo1, "Icon", compo);
                // The expanded flags only open these components in the editor; they do not affect
                // export.
                unownedCompo1.IsGeneratorExpanded = true;
                CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerTrackLevels>()).IsGeneratorExpanded = true;
                Component unownedCompo2 = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<CareerTrackOvermax>());
                unownedCompo2.IsGeneratorExpanded = true;
            }));
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The same two references read at build are written here, so the tuning points at the
            // elements that build generated.
            args.Tun.Set<TunableBasic>("career_affordance", PropGetter.GetObject(args.Compo, "CareerInteraction", true));
            args.Tun.Set<TunableBasic>("start_track", PropGetter.GetObject(args.Compo, "CareerTrack", true));
            // SimData takes the track as an integer reference, while the tuning above takes the
            // object form.
            args.SimDataHandler.Write(80, PropGetter.GetRefInt(args.Compo, "CareerTrack"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Icon", new ImagePlug() { Label = "Icon" });
            // The notice ties in with build: because the career's levels come from this track,
            // build creates the track's levels component.
            schema.Add(new RefSchemaItemCreator("CareerTrack", typeof(CareerTrack))
            {
                Label = "Start Track",
                Mode = RefSchemaItemCreator.TypeMode.NoInput,
                Notice = "The levels of the career are defined via the start track."
            });
            schema.Add(new RefSchemaItemCreator("CareerInteraction", typeof(CareerInteraction))
            {
                Label = "Career Interaction",
                Mode = RefSchemaItemCreator.TypeMode.NoInput,
                HelpInfo = HelpInfo.CreateSimple("This is the interaction Sims perform when going to work. All the core parts are set up automatically, but you can add chance cards to it.")
            });
        }
    }
}
