/*
 * Collection property plug for component lists. The list is edited through a ComponentListControl
 * bound to the property, and the plug carries a Limit and optional batch-add settings for elements
 * and presets.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.ViewModels;
using Constructor.Views;
using System;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs
{
	public class ListPlug : CollectionPropertyPlug
	{
		public override IEnumerable<CompoPlug> AcceptedPlugs { get; set; }
		public BatchAddElementsInfo BatchAddElements { get; set; }
		public BatchAddPresetsInfo BatchAddPresets { get; set; }
		public int Limit { get; set; }
		public override object GetEditor(Property property)
			=> new ComponentListControl() { DataContext = property };

		/// <summary>
		/// Pairs an action taking a component and an element with a set of element plugs.
		/// </summary>
		public struct BatchAddElementsInfo
		{
			public Action<Component, Element> Action { get; set; }
			public IEnumerable<ElementPlug> Plugs { get; set; }
		}
		/// <summary>
		/// Pairs an action taking a component and a preset with directories and tags to exclude.
		/// </summary>
		public struct BatchAddPresetsInfo
		{
			public Action<Component, Preset> Action { get; set; }
			public IEnumerable<string> Directories { get; set; }
			public IEnumerable<string> ExcludedTags { get; set; }
		}
	}
}
