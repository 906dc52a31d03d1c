using System;
using System.Globalization;
using System.Windows.Data;
using Constructor.PropertyNodes;

namespace Constructor.Views
{
    /// <summary>
    /// Turns a property into the editor its plug creates; other nodes, and properties hidden by
    /// their plug (unless set or shown by the user's settings), get none.
    /// </summary>
    public class PropertyEditorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is Property property && property.IsVisibleToSettings ? property.Plug?.GetEditor(property) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
