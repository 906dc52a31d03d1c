using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using System;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    /// A type of reference that is used define a reference to an existing element
    /// </summary>
    public class ExistingRefType : RefTypeBase
    {
        /// <summary>
        /// Ids 1, 2 and 3 belong to New, Existing and Input; None leaves the default 0.
        /// </summary>
        public override uint Id { get; } = 2;
        private ExistingRefType() { }

        /// <summary>
        /// Gets the element defined in the property, or <see langword="null"/> 
        /// </summary>
        /// <param name="refProp">The reference property</param>
        /// <returns></returns>
        public static Element GetDefinedExistingElement(ObjectProp refProp)
        {
            // Throws rather than returning null when the type is wrong; null only means no element
            // was chosen.
            if (!RefPlug.IsRefType(refProp, RefTypes.Existing))
                throw new Exception("GetElement: Reference type is not set to Existing");
            // Null when the subproperty holds no reference or the referenced node is not an
            // Element.
            return ((SerializableNodeReference)GetExistingElementSubprop(refProp).Value)?.Node as Element;
        }
        public static ObjectProp GetExistingElementSubprop(ObjectProp prop) => prop.GetObject(RefPlugConfig.ElementPropertyId);

        /// <summary>
        /// Set the element to reference
        /// </summary>
        /// <param name="refProp"></param>
        /// <param name="element"></param>
        public static void SetGenElement(ObjectProp refProp, Element element)
        {
            // Null is rejected here because it would leave the type set to Existing with no
            // element.
            if (element == null) throw new NullReferenceException("SetGeneratedExistingElement: Element must not be null");
            var refType = RefPlug.GetRefTypeSubprop(refProp);
            // Sets the type before the element, so the reference is Existing once the element is
            // stored.
            refType.SetGenValue((uint)RefTypes.Existing);
            GetExistingElementSubprop(refProp).SetGenValue(new SerializableNodeReference(element));
        }

        /* Constructor Functions */
        public override string GenerateLabel(ObjectProp prop) => GetDefinedExistingElement(prop)?.Label ?? "Existing Reference (unset)";
        public override Element GetElement(ObjectProp prop) => GetDefinedExistingElement(prop);

        public override string GetSingleExportString(ObjectProp prop)
        {
            Element element = GetDefinedExistingElement(prop);
            Component compo = prop.GetParentCompo(); //in case an error needs to be logged
            // Outside an export there is nowhere to log, so the key is returned directly, or null
            // when unset.
            if (ExportManager.Current == null) return ((TuningPlug)element?.Plug)?.GetTuningInstanceKey(element).ToString();
            if (element == null)
            {
                ExportManager.Current.LogError(
                    compo,
                    "A snippet element is referenced for a value that isn't part of a list or otherwise supported by the snippet system.");
                return null;
            }
            // A snippet element stands for a whole snippet, so it cannot fill a single field; the
            // error is logged and nothing exported.
            if (Components.SpecialComponents.IsSnippetComponentPlug.GetEnabledComponent(element) != null)
            {
                // Log an error, because we're trying to export the entire snippet for one field
                ExportManager.Current.LogError(
                    compo,
                    "A snippet element is referenced for a value that isn't part of a list or otherwise supported by the snippet system.");
                return null;
            }
            return ((TuningPlug)element.Plug)?.GetTuningInstanceKey(element).ToString();
        }

        public static ExistingRefType Instance { get; } = new ExistingRefType();
    }
}
