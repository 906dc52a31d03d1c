/*
 * A property node that holds a collection of components, together with UI state for whether it is
 * expanded and which components are selected. Setters raise change notifications only on a real
 * change. IsExpanded is the one value this class adds to the saved data.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Projects;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constructor.PropertyNodes.Plugs;

namespace Constructor.PropertyNodes
{
	public class CollectionProp : Property, IHasCompos
	{
		bool isExpanded = true;
		IEnumerable<Component> selectedComponents;

		public bool IsExpanded
		{
			get { return isExpanded; }
			set
			{
				if (isExpanded == value) return;
				isExpanded = value;
				OnPropertyChanged("IsExpanded");
			}
		}
		public CollectionPropPlug PlugAsCollectionPropPlug => (CollectionPropPlug)Plug;
		/// <summary>
		/// Null when nothing is selected or the selection is empty.
		/// </summary>
		public Component SelectedComponent => SelectedComponents?.FirstOrDefault();
		public IEnumerable<Component> SelectedComponents
		{
			get { return selectedComponents; }
			set
			{
				// For sequence types that do not override Equals, a new sequence with the same
				// items still counts as a change.
				if (Equals(selectedComponents, value)) return;
				selectedComponents = value;
				// SelectedComponent is derived from SelectedComponents, so both are announced.
				OnPropertyChanged("SelectedComponent");
				OnPropertyChanged("SelectedComponents");
			}
		}

		/// <summary>
		/// Null when Plug is null; a Plug of another type makes the cast throw.
		/// </summary>
		public IEnumerable<CompoPlugBase> GetAcceptedComponentPlugs()
			=> PlugAsCollectionPropPlug?.AcceptedPlugs;

		protected override void Deserialize(BinaryReader b, ProjectLoadData data)
		{
			base.Deserialize(b, data);
			// Files older than version 5 carry no flag, so IsExpanded keeps its default of true.
			if (data.FileVersion >= 5) IsExpanded = b.ReadBoolean();
		}
		protected override void Serialize(BinaryWriter b)
		{
			base.Serialize(b);
			b.Write(IsExpanded);
		}
	}
}
