/*
 * Builds the schema item for a reference property. The item is a RefPlug whose children are the
 * reference type, then the new-element type and existing element when plug options are set, then
 * the input string and any extra items. Configuration is set through properties before Create is
 * called. Mode and DefaultType decide which reference types are offered, and each child is visible
 * only while the parent's reference type matches it. Preset directories combine those of the
 * allowed element plugs with any added directly.
 */
using Constructor.Registry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    ///     <see cref="RefSchemaItemCreator"/> helper class.
    /// </summary>
    public class RefSchemaItemCreator : Schemas.ISchemaItemFactory
    {
        /// <summary>
        /// Limits which reference types GetReferenceTypeItem offers; Automatic matches none of its
        /// exclusions, so it applies no restriction.
        /// </summary>
        public enum TypeMode
        {
            Automatic,
            NewElementsOnly,
            NoInput,
            ExistingElementsOnly,
            NoNewElements
        }

        public RefSchemaItemCreator(string propertyId) 
        {
            PropertyId = propertyId;
            // The label defaults to the property id until Label is set.
            Label = propertyId;
        }
        public RefSchemaItemCreator(string propertyId, Type singlePlugOption) : this(propertyId)
        {
            SinglePlugOption = singlePlugOption;
        }
        /// <summary>
        /// The string is resolved to a plug type through the element plug registry immediately.
        /// </summary>
        public RefSchemaItemCreator(string propertyId, string singlePlugOption) : this(propertyId)
        {
            SinglePlugOption = ElementPlugReg.GetTypeFromString(singlePlugOption);
        }

        /// <summary>
        ///     Function to evaluate a property to see if it can be visible.
        /// </summary>
        public Func<Property, bool> CheckVisibility { get; set; }
        /// <summary>
        ///     Default input string that is applied if the input need to be 
        ///     initialized.
        /// </summary>
        public string DefaultInput { get; set; }
        public TypeMode Mode { get; set; }
        /// <summary>
        /// New is the default. Only a default of None adds the None choice to the options.
        /// </summary>
        public RefTypes DefaultType { get; set; } = RefTypes.New;
        /// <summary>
        /// The key into OptionKeyToPlugDictionary that the Element Type option selects by default;
        /// with a single plug option, that key is 0.
        /// </summary>
        public uint DefaultPlugOption { get; set; }
        /// <summary>
        ///     Extra schema items added after the input or element is added.
        /// </summary>
        public IEnumerable<Schemas.PropSchemaItem> ExtraItems { get; set; }
        public HelpPages.HelpInfo HelpInfo { get; set; } = HelpPages.HelpInfo.Empty;
        /// <summary>
        ///     Set if the property is hidden from being accessed.
        /// </summary>
        public bool IsHidden { get; set; }
        public string Label { get; set; }
        /// <summary>
        ///     Optional notice string that is shown at the top of the property group.
        /// </summary>
        public string Notice { get; set; }
        /// <summary>
        ///     Set of element plugs that is accepted.
        /// </summary>
        public Dictionary<uint, Type> OptionKeyToPlugDictionary { get; set; }
        /// <summary>
        /// A write-only shortcut that appends one directory to PresetDirs rather than replacing the
        /// list.
        /// </summary>
        public string PresetDir
        {
            set { PresetDirs.Add(value); }
        }
        public List<string> PresetDirs { get; } = new List<string>();
        /// <summary>
        /// Also appends, so setting both PresetDir and PresetDirGroup in an initializer accumulates
        /// every directory.
        /// </summary>
        public List<string> PresetDirGroup
        {
            set
            {
                foreach (var dir in value) { PresetDirs.Add(dir); }
            }
        }
        protected string PropertyId { get; }
        public bool ShouldAutoBuild { get; set; }
        /// <summary>
        /// Replaces any existing option map with a single entry keyed 0, which matches the default
        /// DefaultPlugOption of 0.
        /// </summary>
        protected Type SinglePlugOption
        {
            set
            {
                OptionKeyToPlugDictionary = new Dictionary<uint, Type> { { 0, value } };
            }
        }
        public string SinglePlugOptionString { get; set; }

        /// <summary>
        ///     Creates a property schema item with the typical sub-properties all
        ///     reference fields have.
        /// </summary>
        /// <returns></returns>
        public Schemas.PropSchemaItem Create()
        {
            // A null property id given to the constructor is caught here, before any plug is made.
            if (PropertyId == null)
            {
                throw new NullReferenceException("ReferenceSchemaItemCreator: Property ID not set");
            }

            var refPlug = CreatePlug();
            // The RefPlug receives this creator's option map itself, and GetChildItems builds the
            // type, element and plug children from it.
            return new Schemas.PropSchemaItem(PropertyId, refPlug)
            {
                Children = GetChildItems(refPlug)
            };
        }

        RefPlug CreatePlug()
        { 
            return new RefPlug
            {
                Label = Label,
                OptionIdToKeyDictionary = OptionKeyToPlugDictionary,
                CheckVisibility = CheckVisibility,
                Notice = Notice,
                IsHidden = IsHidden,
                HelpInfo = HelpInfo,
                ShouldAutobuild = ShouldAutoBuild
            };
        }
        Schemas.PropSchemaItemCollection GetChildItems(RefPlug plug)
        {
            var result = new Schemas.PropSchemaItemCollection()
            {
                GetReferenceTypeItem(plug)
            };

            // The element type and element children exist only when plug options are configured.
            // Without them, the reference type can offer at most None and Game Reference.
            if (plug.OptionIdToKeyDictionary != null)
            {
                result.Add(GetPlugItem(plug));
                result.Add(GetElementItem(plug));
            }
            // The input child is always added, even when Mode removes the Game Reference choice;
            // it is visible only while the type is Input.
            result.Add(GetInputItem());
            if (ExtraItems != null)
            {
                foreach (var item in ExtraItems)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        Schemas.PropSchemaItem GetElementItem(RefPlug plug)
        {
            // The candidate element plugs are the registry plugs for every type in the option map.
            // This child is visible only while the parent reference is Existing.
            return new Schemas.PropSchemaItem(RefPlugConfig.ElementPropertyId,
            new ElementReferencePlug()
            {
                Label = "Element",
                ElementPlugs = plug.OptionIdToKeyDictionary.Values
                    .Select(ElementPlugReg.Get)
                    .ToList(),
                CheckVisibility = property => RefPlug.IsRefType((ObjectProp)property.Parent, RefTypes.Existing),
                HelpInfo = HelpInfo,
                Notice = Notice
            });
        }
        Schemas.PropSchemaItem GetInputItem()
        {
            // Preset directories are recomputed on each call of the preset function, so it
            // reflects the creator's state at that time rather than at Create.
            return new Schemas.PropSchemaItem(RefPlugConfig.InputPropertyId,
            new StringPlug("Instance ID")
            {
                GetPresetTypesFunction = property => new Tuple<string[], string[]>(
                    GetPresetDirectories()?.ToArray(), null),
                CheckVisibility = property => RefPlug.IsRefType((ObjectProp)property.Parent, RefTypes.Input),
                DefaultValue = DefaultInput
            });
        }
        Schemas.PropSchemaItem GetPlugItem(RefPlug plug)
        {
            return new Schemas.PropSchemaItem(RefPlugConfig.ElementPlugPropertyId,
            new OptionPlug()
            {
                Label = "Element Type",
                Options = GetPlugOptions(plug),
                DefaultValue = DefaultPlugOption,
                CheckVisibility = property => RefPlug.IsRefType((ObjectProp)property.Parent, RefTypes.New)
            });
        }
        IEnumerable<string> GetPresetDirectories()
        {
            // Element plug directories come first, in map order, followed by those added directly;
            // duplicates are kept. For example, plugs with [A] and [B] plus PresetDirs [C] give A,
            // B, C.
            var result = new List<string>();
            if (OptionKeyToPlugDictionary != null)
            {
                foreach (var type in OptionKeyToPlugDictionary.Values)
                {
                    var elementPlug = ElementPlugReg.Get(type);
                    if (elementPlug.PresetDirs != null)
                    {
                        foreach (var dir in elementPlug.PresetDirs)
                        {
                            result.Add(dir);
                        }
                    }
                }
            }
            result.AddRange(PresetDirs);
            return result;
        }

        static IEnumerable<OptionPlugItem> GetPlugOptions(RefPlug plug)
        {
            // Each option shows the registered plug's label and keeps the map key as its value.
            return plug.OptionIdToKeyDictionary
                .Select(item => OptionPlugItem.Create(ElementPlugReg.Get(item.Value).Label, item.Key))
                .ToList();
        }

        Schemas.PropSchemaItem GetReferenceTypeItem(RefPlug plug)
        {
            var options = new List<OptionPlugItem>();
            if (DefaultType == RefTypes.None)
            {
                options.Add(OptionPlugItem.Create("None", (uint)RefTypes.None));
            }
            // ExistingElementsOnly removes New here, and also Game Reference below.
            // With that mode only Existing (when plug options exist) and None can remain.
            if (plug.OptionIdToKeyDictionary != null)
            {
                if (Mode != TypeMode.NoNewElements && Mode != TypeMode.ExistingElementsOnly)
                {
                    options.Add(OptionPlugItem.Create("New Element", (uint)RefTypes.New));
                }
                if (Mode != TypeMode.NewElementsOnly)
                {
                    options.Add(OptionPlugItem.Create("Existing Element", (uint)RefTypes.Existing));
                }
            }
            // Game Reference is dropped by NewElementsOnly, NoInput and ExistingElementsOnly,
            // whether or not plug options exist. For example, NoNewElements with a plug map offers
            // Existing Element and Game Reference, plus None when DefaultType is None.
            if (Mode != TypeMode.NewElementsOnly && Mode != TypeMode.NoInput && Mode != TypeMode.ExistingElementsOnly)
            {
                options.Add(OptionPlugItem.Create("Game Reference", (uint)RefTypes.Input));
            }
            // The default value is DefaultType, whether or not that type was added to the options
            // above.
            return new Schemas.PropSchemaItem(RefPlugConfig.ReferenceTypePropertyId,
            new OptionPlug()
            {
                Label = "Reference Type",
                Options = options.ToList(),
                DefaultValue = (uint)DefaultType
            });
        }
    }
}
