/*
 * Plug for a property that points at an element. Its editor is an element reference control, and
 * its drop-down menu gains a Select Element entry that opens a selection window limited to
 * ElementPlugs.
 */
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.Utilities;
using Constructor.ViewModels;
using Constructor.Views;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Constructor.PropertyNodes.Plugs.References
{
    public class ElementReferencePlug : StandardPropPlugBase
    {
        public override object DefaultValue { get; set; }
        public List<ElementPlug> ElementPlugs { get; set; }

        protected override object GetDropDownMenuSource(ObjectProp property)
        {
            // Relies on the base drop-down source being a List<MenuItem>; the cast throws
            // otherwise.
            var items = (List<MenuItem>)base.GetDropDownMenuSource(property);
            items.Add(new MenuItem
            {
                Header = "Select Element",
                Command = new RelayCommand(() =>
                {
                    var viewModel = new SelectElementViewModel
                    {
                        Property = property,
                        ElementPlugs = ElementPlugs
                    };
                    var window = new Views.SelectElementWindow
                    {
                        DataContext = viewModel
                    };
                    // The window is shown non-modally, so the command returns at once. The view
                    // model receives the property and the allowed element plugs.
                    window.Show();
                }, null)
            });
            return items;
        }

        protected override object GetWrappedContent(ObjectProp property)
        {
            return new ElementReferenceControl { DataContext = property };
        }

        public override string GetSetCode(ObjectProp prop)
        {
            // An unset value produces no set code; a set value yields placeholder text instead of
            // code.
            return prop.UserValue == null ? null : "MUST BE SET MANUALLY";
        }
    }
}
