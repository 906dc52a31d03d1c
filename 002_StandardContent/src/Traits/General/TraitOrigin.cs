/*
 * A trait component that adds a line of text under the trait name. On export the text is set as
 * the "trait_origin_description" tuning value, and its string table key is written to SimData.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Interfaces;

namespace StandardContent.Traits.General
{
    [AcceptedByElement(typeof(Trait))]
    public class TraitOrigin : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This will add text under the trait name indicating where it came from, for example \"(From Reward Objective)\". This is intended to be used with traits earned through gameplay.");

        public override string Label { get; } = "Trait Origin";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("trait_origin_description", args.Compo.GetObject("Value"));
            // When the string table has no key for the text, GetValueOrDefault writes the key
            // type's default.
            args.SimDataHandler.Write(236, Constructor.Scripts.STBLManager.I.GetKey(args.Compo.GetObject("Value")).GetValueOrDefault());
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new TextPlug("Value"));
        }
    }
}
