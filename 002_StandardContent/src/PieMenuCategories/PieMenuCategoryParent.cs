/*
 * A component, attached only to pie menu category elements, that stores a reference to another pie
 * menu category and exports it as the parent. OnSetup registers a "Value" reference property. The
 * export script reads that same key back, so the two names must stay in step. It writes the
 * reference twice: as the "_parent" tuning value, and as an integer at SimData offset 0x60.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Utilities;

using Constructor.Scripts.StandardExportScripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.PieMenuCategories
{
    [AcceptedByElement(typeof(PieMenuCategory))]
    public class PieMenuCategoryParent
        : StandardCompoPlug
        , ILegacyExportableTuningCompo
    {
        #region Properties

        public override string Label => "Parent Category";

        #endregion

        #region Methods

        public Constructor.Scripts.ExportScript
            GetExportScript(Component component,
            object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                script.Tuning.Set<TunableBasic>("_parent", script.Compo.GetObject("Value"));
                // PropGetter.GetRefInt turns the same reference into the integer form that the
                // SimData field needs, while the tuning line above takes the raw property object.
                script.SimDataHandler.Write(0x60, PropGetter.GetRefInt(script.Compo, "Value"));
            });
        }
        protected override void OnSetup(PropSchema schema)
        {
            // New components start as an Input reference pointing at the "Actions" category, and
            // the reference is built automatically.
            schema.Add(new RefSchemaItemCreator("Value", typeof(PieMenuCategory))
            {
                DefaultType = RefTypes.Input,
                DefaultInput = "129388 <<< Actions",
                ShouldAutoBuild = true
            });
        }

        #endregion
    }
}
