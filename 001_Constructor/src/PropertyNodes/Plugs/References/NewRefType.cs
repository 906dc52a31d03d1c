/*
 * Reference type with Id 1 that owns a generated child element. The element is found through the
 * property's OwnedElement flag and reused while its plug matches the selected element plug;
 * otherwise a new one is created and added under the property's parent element, then built by
 * BuildManager.Active. The GenerateElement overloads can run a setup callback between getting the
 * element and building it. Export turns the owned element, or the snippet-supported elements, into
 * tuning instance key strings.
 */
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    /// A type of reference that is used to define new elements
    /// </summary>
    public class NewRefType : RefTypeBase
    {
        public override uint Id { get; } = 1;
        private NewRefType() { }

        /* Element Handling */

        /// <summary>
        /// Generates a new element
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static GeneratedElement GenerateElement(ObjectProp prop)
        {
            // Returns null rather than throwing when the reference is not set to New;
            // GenerateNewElement throws in that case.
            if (!RefPlug.IsRefType(prop, RefTypes.New)) return null;
            GeneratedElement element = GenerateNewElement(prop);
            BuildManager.Active.BuildElement(element);
            return element;
        }

        /// <summary>
        /// Generate a new element with a callback to setup the element
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="setupBeforeBuild"></param>
        /// <returns></returns>
        public static GeneratedElement GenerateElement(ObjectProp prop, Action<Element> setupBeforeBuild)
        {
            if (!RefPlug.IsRefType(prop, RefTypes.New)) return null;
            GeneratedElement element = GenerateNewElement(prop);
            // The callback sees the element before BuildElement, so anything it sets is in place
            // for the build.
            setupBeforeBuild?.Invoke(element);
            BuildManager.Active.BuildElement(element);
            return element;
        }

        /// <summary>
        /// Generate a new element with a callback to setup the element
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="setupBeforeBuild"></param>
        /// <returns></returns>
        public static GeneratedElement GenerateElement(ObjectProp prop, Action<Element, ObjectProp> setupBeforeBuild)
        {
            if (!RefPlug.IsRefType(prop, RefTypes.New)) return null;
            GeneratedElement element = GenerateNewElement(prop);
            // Here the callback also receives the reference property, as RefPropHandler.OnBuild
            // uses.
            setupBeforeBuild?.Invoke(element, prop);
            BuildManager.Active.BuildElement(element);
            return element;
        }


        /// <summary>
        /// Generates a new element
        /// </summary>
        /// <param name="refProp">The reference property</param>
        /// <returns></returns>
        public static GeneratedElement GenerateNewElement(ObjectProp refProp)
        {
            if (!RefPlug.IsRefType(refProp, RefTypes.New)) throw new Exception("GenerateNewElement: Reference type is not set to New");
            GeneratedElement element;
            // flag is this property's OwnedElement flag; it is rewritten below in every case.
            element = GetOwnedElement(refProp, out Flag flag);
            ElementPlug plug = GetSelectedPlug(refProp);
            // Drops the owned element if its plug differs from the selected one, e.g. after
            // another element type is picked, so a new element is created.
            if (element?.Plug != plug) element = null;
            GeneratedElement newElement = element ?? GeneratedElement.Create(plug);
            // Relabelled on every call: component label Buff and plug label Value give "Buff -
            // Value".
            newElement.GeneratedLabel = refProp.GetParentCompo().Label + " - " + refProp.Plug.Label;
            if (element == null)
                refProp.GetParentElement().StandardAddChild(newElement);
            // Records the current element so later calls and exports find it.
            flag.Value = new SerializableNodeReference(newElement);
            return newElement;
        }

        public static GeneratedElement GetOwnedElement(ObjectProp property, out Flag flag)
        {
            flag = Flag.Get(property, "OwnedElement");
            // Null when the flag holds no node reference or the node is not a GeneratedElement.
            return (flag.Value as SerializableNodeReference)?.Node as GeneratedElement;
        }
        public static GeneratedElement GetOwnedElement(ObjectProp property) => GetOwnedElement(property, out var _);

        public static ElementPlug GetSelectedPlug(ObjectProp prop)
        {
            var refProp = prop.GetPlug<RefPlug>();
            // The selected option id is stored as a uint in the element-plug subproperty, and the
            // RefPlug maps it to a registry key.
            var plugId = prop.GetObject(RefPlugConfig.ElementPlugPropertyId, false)?.Value;
            if (plugId == null) return null;
            return ElementPlugReg.Get(refProp.OptionIdToKeyDictionary[(uint)plugId]);
        }

        /* Constructor Functions */

        public override string GenerateLabel(ObjectProp prop) => "New " + GetSelectedPlug(prop)?.Label;
        public override Element GetElement(ObjectProp prop) => GetOwnedElement(prop);

        /// <summary>
        /// One instance key string per element from SnippetSupportedElementGetter, with each
        /// element's plug cast to TuningPlug; ToList runs the query at once.
        /// </summary>
        public override IEnumerable<string> GetExportStrings(ObjectProp prop) =>
            (from element in SnippetSupportedElementGetter.Get(prop)
                      select ((TuningPlug)element.Plug).GetTuningInstanceKey(element) into instanceKey
                      select instanceKey.ToString()).ToList();

        public override string GetSingleExportString(ObjectProp prop)
        {
            GeneratedElement element = GetOwnedElement(prop);
            // The owned element exists only after GenerateNewElement has run for this property.
            if (element == null) throw new Exception("NewReferenceUtil.GetOwnedElement returned null from GetSingleExportString. The component's build script may not be set up properly.");
            // Unlike ExistingRefType, the error is only logged and the key is still returned.
            if (IsSnippetComponentPlug.GetEnabledComponent(element) != null)
            {
                // Log an error, because we're trying to export the entire snippet for one field
                ExportManager.Current.LogError(
                    prop.GetParentCompo(),
                    "A snippet element is referenced for a value that isn't part of a list or otherwise supported by the snippet system.");
            }
            return ((TuningPlug)element.Plug).GetTuningInstanceKey(element).ToString();
        }

        /// <summary>
        /// An instance of <see cref="NewRefType"/>
        /// </summary>
        public static NewRefType Instance { get; } = new NewRefType();
    }
}
