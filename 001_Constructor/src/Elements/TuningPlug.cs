using System.IO;
using System.Linq;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Elements
{
    /// <summary>
    /// Element plug that exports an element as an XML tuning resource. The instance key is a
    /// nonzero value from a DefaultReplacementCompoPlugBase component when one is present.
    /// Otherwise it is an FNV hash, 64-bit unless IsFnv32, of the tuning instance name.
    /// PrepareForExport builds the header, lets the subclass fill the tuning through Export, and
    /// saves it to a memory stream. That stream is queued as a resource whose type is the FNV32
    /// hash of the instance type.
    /// </summary>
    public abstract class TuningPlug : ElementPlug, IExportableElement
    {
        protected TuningPlug()
        {
        }

        public virtual bool IsFnv32 => false;
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

        public virtual ulong GetTuningInstanceKey(Element element)
        {
            // Uses the first component on the element that implements
            // DefaultReplacementCompoPlugBase; when there is none, null is passed to GetValue.
            var replacementKey = DefaultReplacementCompoPlugBase
                .GetValue(CompoFinderUtil.GetComposThatImplement<DefaultReplacementCompoPlugBase>(element, true)?
                    .FirstOrDefault());

            if (replacementKey != 0)
            {
                return replacementKey;
            }

            var tuningInstanceName = GetTuningInstanceName(element);

            // A nested element with no root element has no name, so its key is 0.
            if (tuningInstanceName == null)
            {
                return 0;
            }

            return !IsFnv32 ? FNVHasher.FNV64(tuningInstanceName) : FNVHasher.FNV32(tuningInstanceName);
        }

        public virtual string GetTuningInstanceName(Element element)
        {
            if (element is RootElement root)
            {
                // For example, project header id "proj" and root id "Chair" give "proj_Chair"; a
                // nested element with key "k" under that root gives "proj_Chair/k".
                return $"{Project.I.Header.Id}_{root.Id}";
            }

            var rootElement = element.GetRootElement();

            return rootElement != null
                ? $"{Project.I.Header.Id}_{rootElement.Id}/{element.Key}"
                : null;
        }

        void IExportableElement.PrepareForExport(Element element, bool isSnippet)
        {
            if (isSnippet)
            {
                // Runs in addition to the full export below, not instead of it.
                ExportSnippet(element);
            }

            var tuning = GetTuningInfo(element);

            Export(element, tuning);

            var stream = new MemoryStream();
            // The stream is handed to the export manager without being disposed here.
            XmlSaver.SaveStream(tuning, stream);

            ExportManager.Current.QueueTGIResource
                (
                    stream,
                    FNVHasher.FNV32(tuning.InstanceType, false),
                    tuning.InstanceKey
                );
        }

        protected virtual void ExportSnippet(Element element)
        {
        }

        protected virtual TuningHeader GetTuningInfo(Element element)
        {
            // The name and key are computed separately, so a replacement key changes InstanceKey
            // but not Name.
            var info = GetTuningTypeInfo(element);

            return new TuningHeader
            {
                Class = info.Class,
                InstanceType = info.InstanceType,
                Module = info.Module,
                Name = GetTuningInstanceName(element),
                InstanceKey = GetTuningInstanceKey(element)
            };
        }

        protected abstract void Export(Element element, TuningHeader tuning);

        protected abstract TuningTypeInfo GetTuningTypeInfo(Element element);

        protected struct TuningTypeInfo
        {
            public string Class { get; set; }

            public string InstanceType { get; set; }

            public string Module { get; set; }
        }
    }
}
