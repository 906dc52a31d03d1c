using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Constructor.ViewModels
{
    /// <summary>
    /// Base for objects that tell bindings about changed properties.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
