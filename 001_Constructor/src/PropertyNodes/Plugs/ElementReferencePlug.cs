/*
 * Object property plug whose value refers to an element. Its editor is an ElementReferenceControl
 * bound to the property, and its drop-down gains a Select Element entry that opens a selection
 * window.
 */
using Constructor.Elements;
using Constructor.ViewModels;
using Constructor.Views;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Constructor.PropertyNodes.Plugs
{
	public class ElementReferencePlug : StandardObjectPlug
	{
		public override object DefaultValue { get; set; }
		public List<ElementPlug> ElementPlugs { get; set; }

		protected override object GetDropDownMenuSource(ObjectProperty property)
		{
			// Assumes the base drop-down source is a List of MenuItem and appends to it.
			var items = (List<MenuItem>)base.GetDropDownMenuSource(property);
			items.Add(new MenuItem()
			{
				Header = "Select Element",
				Command = new RelayCommand(() => 
				{
					// Each click builds a fresh view model holding this property and ElementPlugs;
					// Show opens the window without blocking.
					var viewModel = new SelectElementViewModel()
					{
						Property = property,
						ElementPlugs = ElementPlugs
					};

					new SelectElementWindow() { DataContext = viewModel }.Show();
				}, null)
			});
			return items;
		}
		protected override object GetWrappedContent(ObjectProperty property)
			=> new ElementReferenceControl() { DataContext = property };
	}
}
