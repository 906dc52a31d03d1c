/*
 * Builds a property's editor: a PropertyWrapper bound to the property, holding a subclass control
 * and a drop-down menu with Reset and, when preset directories are given, Select Preset.
 * Subclasses supply the control and can hide the editor or provide preset directories and excluded
 * tags.
 */
using Constructor.ViewModels;
using Constructor.Views;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Constructor.PropertyNodes.Plugs
{
    public abstract class StandardPropPlugBase : ObjectPropPlug
    {
        public override object GetEditor(Property property)
        {
            // Returning null leaves the property without an editor.
            if (!ShouldShowEditor(property)) return null;

            // The property is cast to ObjectProp, so it must be one.
            var item = new PropertyWrapper()
            {
                DataContext = property,
                WrappedContent = GetWrappedContent((ObjectProp)property),
                DropDownMenuSource = GetDropDownMenuSource((ObjectProp)property),
            };
            return item;
        }

        /// <summary>
        /// Called when the propery is going to be create. Must perform an Assemble on the property, and return the item
        /// </summary>
        /// <param name="property"></param>
        protected abstract object GetWrappedContent(ObjectProp property);

        protected virtual object GetDropDownMenuSource(ObjectProp property)
        {
            List<MenuItem> ret = new List<MenuItem>()
            {
                new MenuItem
                {
                    Header = "Reset",
                    Command = new RelayCommand(property.Reset),
                },
            };

            // Preset directories
            var presetTypes = GetPresetDirectories(property, out var excludedTags);
            // The base GetPresetDirectories returns null, so the preset item appears only when a
            // subclass supplies directories.
            if (presetTypes != null)
            {
                // Opens a new non-modal SelectPresetWindow on each click, using the directories
                // and excluded tags captured when the menu was built.
                RelayCommand resetCommand = new RelayCommand(() =>
                {
                    var vm = new SelectPresetViewModel { Property = property, Directories = presetTypes, ExcludedTags = excludedTags };
                    var win = new SelectPresetWindow { DataContext = vm };
                    win.Show();
                });
                ret.Add(new MenuItem
                {
                    Header = "Select Preset",
                    Command = resetCommand,
                });
            }

            return ret;
        }

        protected virtual string[] GetPresetDirectories(ObjectProp property, out string[] excludeTags)
        {
            excludeTags = null;
            return null;
        }

        protected virtual bool ShouldShowEditor(Property property) => true;
    }
}
