/*
 * Holds one open element tab and whether it is selected, and notifies bindings when the selection
 * changes.
 */
using Constructor.Elements;

namespace Constructor.ViewModels
{
    /// <summary>
    /// An open element tab of the main window.
    /// </summary>
    public class ElementDockHeader : ObservableObject
    {
        private bool isSelected;

        public Element Element { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // Setting the same state again raises no event.
                if (isSelected == value)
                    return;
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
