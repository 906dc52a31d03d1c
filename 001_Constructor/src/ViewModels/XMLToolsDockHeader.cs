/*
 * Header model for a dock tab with the fixed title "XML Tools" whose selected state raises change
 * notifications for binding.
 */
using Constructor.Utilities;

namespace Constructor.ViewModels
{
    public class XMLToolsDockHeader : ObservableObject
    {
        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
        public string Title => "XML Tools";
    }
}
