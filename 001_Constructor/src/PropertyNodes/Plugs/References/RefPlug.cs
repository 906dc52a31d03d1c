/*
 * Implements a reference property whose ReferenceType subproperty chooses how the reference
 * resolves: none, a new owned element, an existing element, or an input string. The static helpers
 * read that subproperty, map it to a singleton strategy object, and delegate labels, export
 * strings and element lookup to it. During autobuild it builds the new element, and when a
 * property is cloned it rewrites a New reference as Existing.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    ///     A generic referenced subtype of property.
    /// </summary>
    public class RefPlug : StandardPropPlugBase,
        ITuningValuePlug, IObjectPropPlug, IPropWithCustomCloneAction, IAutobuildableProp
    {
        internal RefPlug() { }

        public override object DefaultValue { get; set; }
        public bool ShouldAutobuild { get; set; }
        /// <remarks>
        ///     This is not [DataMember] since itesn't need to be serialized
        ///     and materialized.
        /// </remarks>
        public Dictionary<uint, Type> OptionIdToKeyDictionary { get; set; }

        public static string GenerateLabel(ObjectProp prop)
        {
            return GetTypeClass(prop).GenerateLabel(prop);
        }

        public static IEnumerable<string> GetExportStrings(ObjectProp prop)
        {
            return GetTypeClass(prop).GetExportStrings(prop);
        }
        /// <summary>
        /// Reads the object subproperty named valuePropId from every component in the collection
        /// and flattens the export strings of each one.
        /// </summary>
        public static IEnumerable<string> GetExportStrings(CollectionProp prop, string valuePropId = "Value")
        {
            return CompoFinderUtil.GetAllCompos(prop, true, null)
                .Select(compo => PropGetter.GetObject(compo, valuePropId, true))
                .SelectMany(objectProp => GetTypeClass(objectProp).GetExportStrings(objectProp));
        }

        public static Element GetReferencedElement(ObjectProp prop)
        {
            return GetTypeClass(prop).GetElement(prop);
        }
        public static ObjectProp GetRefTypeSubprop(ObjectProp prop)
        {
            return PropGetter.GetObject(prop, RefPlugConfig.ReferenceTypePropertyId, false);
        }
        public static string GetSingleExportString(ObjectProp prop)
        {
            return GetTypeClass(prop).GetSingleExportString(prop);
        }
        public static bool GetSingleExportString(ObjectProp property, out string result)
        {
            // Returns true only when a non-null string was produced; result is assigned either
            // way.
            return (result = GetSingleExportString(property)) != null;
        }
        public static bool IsRefType(ObjectProp prop, RefTypes type)
        {
            // False when the ReferenceType subproperty is missing or its value is not a uint.
            return GetRefTypeSubprop(prop)?.Value is uint id && id == (uint)type;
        }
        protected static RefTypeBase GetTypeClass(ObjectProp prop)
        {
            // A missing subproperty, a non-uint value or an unknown id all fall back to
            // NoneRefType, so callers always receive a strategy object.
            return (GetRefTypeSubprop(prop)?.Value is uint value)
                ? value switch
                {
                    (uint)RefTypes.None => NoneRefType.Instance,
                    (uint)RefTypes.New => NewRefType.Instance as RefTypeBase,
                    (uint)RefTypes.Existing => ExistingRefType.Instance,
                    (uint)RefTypes.Input => InputRefType.Instance,
                    _ => NoneRefType.Instance,
                }
                : NoneRefType.Instance;
        }

        public override string GetSetCode(ObjectProp prop)
        {
            return (prop.UserValue == null) ? null : "MUST BE SET MANUALLY";
        }
        protected override object GetWrappedContent(ObjectProp property)
        {
            return new ReferenceControl { DataContext = property };
        }

        /// <summary>
        /// Only New references trigger a build. A new element is generated from the property and
        /// handed to the active build manager; other reference types build nothing.
        /// </summary>
        void IAutobuildableProp.Autobuild(Property property)
        {
            if (!ShouldAutobuild)
            {
                return;
            }

            if (IsRefType((ObjectProp)property, RefTypes.New))
            {
                BuildManager.Active.BuildElement(NewRefType.GenerateNewElement((ObjectProp)property));
            }
        }
        /// <summary>
        /// The tunable value is the same single export string that the property exports.
        /// </summary>
        string ITuningValuePlug.GetTunableValue(ObjectProp property)
        {
            return GetSingleExportString(property);
        }
        void IPropWithCustomCloneAction.OnClone(CompoCloner cloner, ObjectProp sourceProp, IHasProps targetParent, string targetId)
        {
            // The clone target must already hold a subproperty with targetId; when it does not,
            // nothing is copied.
            var targetProp = PropGetter.GetObject(targetParent, targetId, false);
            if (targetProp == null) { return; }
            cloner.CopyChildProps(sourceProp, targetProp);

            // After the child props are copied, a New reference would create a second owned
            // element. Instead it is turned into an Existing reference to the source's element,
            // which is generated here if the source has not been built yet.
            if (!IsRefType(targetProp, RefTypes.New)) { return; }

            // Reuses the source's owned element when one exists, so the source and the clone refer
            // to the same element.
            var ownedElement = NewRefType.GetOwnedElement(sourceProp) ?? NewRefType.GenerateElement(sourceProp);
            ExistingRefType.GetExistingElementSubprop(targetProp).SetGenValue(new SerializableNodeReference(ownedElement));

            // The type is switched to Existing only after the Existing subproperty holds the
            // element.
            GetRefTypeSubprop(targetProp).SetGenValue((uint)RefTypes.Existing);
        }
    }
}
