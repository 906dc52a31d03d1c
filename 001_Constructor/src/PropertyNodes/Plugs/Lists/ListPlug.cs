/*
 * Defines the plug for list properties whose items are components. It covers the accepted
 * component plugs, an item limit, batch-add settings for presets and elements, automatic building
 * of items, and the editor control. Every Create overload funnels into a private builder, which
 * copies ListPlugBuildOptions onto a new plug and gathers the preset directories. The constructor
 * is private, so instances come only from these factories. The type-based overloads first resolve
 * plug types through the registries.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Constructor.PropertyNodes.Plugs.Lists
{
    public class ListPlug : CollectionPropPlug, IAutobuildableProp
    {
        public override IEnumerable<CompoPlugBase> AcceptedPlugs { get; set; }
        public BatchAddElementsInfo BatchAddElements { get; set; }
        public BatchAddPresetsInfo BatchAddPresets { get; set; }
        /// <summary>
        /// Copied from ListPlugBuildOptions.Limit; it is zero when the options leave it unset.
        /// </summary>
        public int Limit { get; set; }

        /// <summary>
        ///     If true, the plug will automatically build the list's components.
        /// </summary>
        public bool ShouldAutobuild { get; set; }

        public ListPlug Create(IEnumerable<CompoPlugBase> plugs)
        {
            return Create(plugs, null, ListPlugBuildOptions.Empty);
        }
        public static ListPlug Create(IEnumerable<CompoPlugBase> plugs, ListPlugBuildOptions options)
        {
            return Create(plugs, null, options);
        }
        /// <summary>
        /// batchAddableElementPlugs may be null. In that case, batch-adding elements has no plugs
        /// and no element-derived preset directories are gathered.
        /// </summary>
        public static ListPlug Create(IEnumerable<CompoPlugBase> plugs, IEnumerable<ElementPlug> batchAddableElementPlugs,
            ListPlugBuildOptions options)
        {
            return new ListPlugBuilder
            {
                Plugs = plugs,
                BatchAddElementPlugs = batchAddableElementPlugs,
                Options = options
            }.CreatePlug();
        }
        public static ListPlug Create(Type plugType)
        {
            return Create(plugType, null);
        }
        public static ListPlug Create(Type plugType, ListPlugBuildOptions options)
        {
            return Create(plugType, null, options);
        }
#nullable enable
        public static ListPlug Create(Type plugType, Type? batchAddableElementPlugTypes)
        {
            return Create(plugType, batchAddableElementPlugTypes, ListPlugBuildOptions.Empty);
        }
        /// <summary>
        /// A null element plug type becomes a null array rather than an array holding a null plug,
        /// so GetPresetDirectories skips the element-derived directories.
        /// </summary>
        public static ListPlug Create(Type plugType, Type? batchAddableElementPlugTypes, ListPlugBuildOptions options)
        {
            return Create(
                new CompoPlugBase[] { CompoPlugReg.Get(plugType) },
                batchAddableElementPlugTypes is null ? null : new ElementPlug[] { ElementPlugReg.Get(batchAddableElementPlugTypes) },
                options);
        }
#nullable disable

        private ListPlug() { }

        /// <summary>
        /// Does nothing unless ShouldAutobuild is set. The property is cast to CollectionProp, so
        /// it must be one.
        /// </summary>
        public void Autobuild(Property property)
        {
            if (!ShouldAutobuild)
            {
                return;
            }
            CollectionCompoBuilder.BuildComponents((CollectionProp)property, null);
        }
        /// <summary>
        /// Creates a new control on each call and binds it to the property through its DataContext.
        /// </summary>
        public override object GetEditor(Property property)
        {
            return new ComponentListControl { DataContext = property };
        }

        /// <summary>
        /// Holds the factory inputs so that CreatePlug and GetPresetDirectories can share them.
        /// </summary>
        private class ListPlugBuilder
        {
            public IEnumerable<ElementPlug> BatchAddElementPlugs { get; set; }
            public ListPlugBuildOptions Options { get; set; }
            public IEnumerable<CompoPlugBase> Plugs { get; set; }
            public ListPlug CreatePlug()
            {
                // Both batch-add actions use the shared DefaultAction methods. Label and HelpInfo
                // are inherited plug properties, set directly from the options.
                return new ListPlug
                {
                    AcceptedPlugs = Plugs,
                    BatchAddPresets = new BatchAddPresetsInfo
                    {
                        Action = BatchAddPresetsInfo.DefaultAction,
                        Directories = GetPresetDirectories(),
                        ExcludedTags = Options.BatchAddExcludedTags
                    },
                    BatchAddElements = new BatchAddElementsInfo
                    {
                        Action = BatchAddElementsInfo.DefaultAction,
                        Plugs = BatchAddElementPlugs
                    },
                    Label = Options.Label,
                    HelpInfo = Options.HelpInfo,
                    Limit = Options.Limit,
                    ShouldAutobuild = Options.ShouldAutoBuild
                };
            }

            /// <summary>
            ///     Searches for and returns all preset directories that should be
            ///     included in this list. This includes presets added manually to
            ///     the options and presets added implicitly from the element 
            ///     plugs that the list will accept when batch adding elements.
            /// </summary>
            /// <returns></returns>
            IEnumerable<string> GetPresetDirectories()
            {
                // Manual directories come first, followed by each batch-add element plug's
                // PresetDirs in plug order, with duplicates kept. For example, options [A] plus
                // plugs with [B, C] and null give A, B, C.
                var dirs = new List<string>();
                if (Options.BatchAddPresetDirectories != null)
                {
                    dirs.AddRange(Options.BatchAddPresetDirectories);
                }
                if (BatchAddElementPlugs != null)
                {
                    // IgnoreAutoPresetGroups suppresses only the element-derived directories; the
                    // manual ones are still included.
                    if (!Options.IgnoreAutoPresetGroups)
                    {
                        dirs.AddRange(
                            BatchAddElementPlugs.Where(plug => plug.PresetDirs != null)
                            .SelectMany(plug => plug.PresetDirs));
                    }
                }
                return dirs;
            }
        }
    }
}
