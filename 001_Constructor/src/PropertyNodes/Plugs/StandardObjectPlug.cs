/*
 * A base for object property plugs that show an editor: a PropertyWrapper around subclass content,
 * with a drop-down menu. Subclasses supply the content and can hide the editor or offer preset
 * directories.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Constructor.HelpPages;
using Constructor.ViewModels;
using Constructor.Views;

namespace Constructor.PropertyNodes.Plugs
{
    public abstract class StandardObjectPlug : ObjectPropertyPlug
    {
        public override object GetEditor(Property property)
        {
            // When the editor is hidden, null is returned in place of an editor.
            if (!ShouldShowEditor(property))
                return null;

            // The property is cast to ObjectProperty, so only object properties can use this
            // editor.
            return new PropertyWrapper { DataContext = property, WrappedContent = GetWrappedContent((ObjectProperty)property), DropDownMenuSource = GetDropDownMenuSource((ObjectProperty)property) };
        }

        protected virtual object GetDropDownMenuSource(ObjectProperty property)
        {
            // Reset is always in the menu.
            var menuSource = new List<MenuItem> { new MenuItem { Header = "Reset", Command = new RelayCommand(property.Reset) } };

            string[] excludeTags;
            var presetTypes = GetPresetDirectories(property, out excludeTags);
            // "Select Preset" appears only when a subclass returns directories. Its command opens
            // a non-modal preset window for this property, with the exclude tags captured at this
            // point.
            if (presetTypes != null)
            {
                var openPresetExplorerCommand = new RelayCommand(() =>
                {
                    var viewModel = new SelectPresetViewModel { Property = property, Directories = presetTypes, ExcludedTags = excludeTags };
                    var window = new SelectPresetWindow { DataContext = viewModel };
                    window.Show();
                });

                menuSource.Add(new MenuItem { Header = "Select Preset", Command = openPresetExplorerCommand });
            }

            return menuSource;
        }

        protected abstract object GetWrappedContent(ObjectProperty property);

        protected virtual string[] GetPresetDirectories(ObjectProperty property, out string[] excludeTags)
        {
            excludeTags = null;
            return null;
        }

        protected virtual bool ShouldShowEditor(Property property)
        {
            return true;
        }
    }
}
