/*
 * Abstract helper a component keeps for one reference property, found under PropId. OnSetupSchema
 * describes the property with the subclass's plug option and extra schema items, OnBuild generates
 * the referenced new element, and OnExport hands its export string to the subclass. Build and
 * export look the property up by PropId, so it must match the id given to the schema. Subclasses
 * supply PlugOption, OnSchema and the pre-build hook.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.ViewModels;
using System;
using static Constructor.PropertyNodes.Plugs.References.RefSchemaItemCreator;

namespace Constructor.PropertyNodes.Plugs.References
{
    public abstract class RefPropHandler
    {
        /// <summary>
        /// DefaultType given to the schema item; New unless a subclass changes it.
        /// </summary>
        public virtual RefTypes DefaultRefType { get; set; } = RefTypes.New;
        public virtual string PropId { get; set; } = "Value";
        public virtual string PropLabel { get; set; } = "Value";
        public HelpInfo HelpInfo { get; set; }
        public string Notice { get; set; }

        protected abstract Type PlugOption { get; }
        protected abstract void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element);
        protected abstract PropSchemaItemCollection OnSchema();


        /// <summary>
        /// Build the new element
        /// </summary>
        /// <param name="args">The script args</param>
        /// <param name="additionalSetup">Called after all properties are set, but before building</param>
        /// <param name="parent">The owner of the reference property; the component is used if not specified</param>
        /// <returns></returns>
        public GeneratedElement OnBuild(Component compo, Action<Property, Element> additionalSetup = null, IHasProps parent = null)
            => OnBuild(new ScriptParams { Compo = compo }, additionalSetup, parent);
        ///<inheritdoc cref="OnBuild(Component, Action{Property, Element}, IHasProps)"/>
        public GeneratedElement OnBuild(IScriptParams args, Action<Property, Element> additionalSetup = null, IHasProps parent = null)
        {
            // With no parent given, the reference property is looked up on the component in args.
            if (parent == null) parent = args.Compo;
            var generated = NewRefType.GenerateElement(parent.GetObject(PropId), (element, prop) =>
            {
                // Subclass setup runs first, then the caller's additionalSetup, both before the
                // element is built; if the reference is not New, neither runs and null is
                // returned.
                OnElementCreateBeforeBuild(args, prop, element);
                additionalSetup?.Invoke(prop, element);
            });
            return generated;
        }

        public void OnExport(IScriptParams script, TuningPart tuningPart)
        {
            // A null export string, e.g. from a None reference, skips the subclass hook.
            var exportString = RefPlug.GetSingleExportString(script.Compo.GetObject(PropId));
            if (exportString == null) return;
            OnExport(script, tuningPart, exportString);
        }
        /// <summary>
        /// Component form of the export; it calls the Component overload of the protected hook, not
        /// the IScriptParams one.
        /// </summary>
        public void OnExport(Component compo, TuningPart tuningPart)
        {
            var exportString = RefPlug.GetSingleExportString(compo.GetObject(PropId));
            if (exportString == null) return;
            OnExport(compo, tuningPart, exportString);
        }

        /// <summary>
        /// Each call creates a new schema item from the current property values.
        /// </summary>
        public PropSchemaItem OnSetupSchema() => new RefSchemaItemCreator(PropId, PlugOption)
        {
            DefaultType = DefaultRefType,
            ExtraItems = OnSchema(),
            Label = PropLabel,
            HelpInfo = HelpInfo,
            Mode = ItemMode,
            Notice = Notice
        }.Create();



        /// <summary>
        /// Has no initializer, so it holds the default TypeMode value unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual TypeMode ItemMode { get; }

        protected ObjectProp GetRefProp(Component compo) => compo.GetObject(PropId);
        /// <summary>
        /// Only called when using a scipt with properties
        /// </summary>
        /// <param name="script"></param>
        /// <param name="exportString"></param>
        protected virtual void OnExport(IScriptParams script, TuningPart tuningPart, string exportString)
        {
        }
        /// <summary>
        /// Only called when using a component with properties
        /// </summary>
        /// <param name="compo"></param>
        /// <param name="exportString"></param>
        protected virtual void OnExport(Component compo, TuningPart tuningPart, string exportString)
        {
        }
    }
}
