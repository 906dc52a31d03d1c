using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.ImageTools;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// One export of the project into a package. While it runs it is Current, and the elements
    /// queue their resources in it.
    /// </summary>
    public class ExportManager
    {
        private readonly PackageWriter package = new PackageWriter();

        /// <summary>
        /// Raised after each export with the errors it logged (the list may be empty).
        /// </summary>
        public static event Action<List<string>> Exported;

        /// <summary>
        /// The export that is running, or null.
        /// </summary>
        public static ExportManager Current { get; private set; }

        public List<string> ErrorMessages { get; } = new List<string>();

        /// <summary>
        /// Exports every element of the project (generated ones too) whose plug can be exported,
        /// with the project's string table, into the package file; the Python module of the
        /// project, if any component uses one, goes beside it.
        /// </summary>
        public static void Export(string fileName)
        {
            var export = Current = new ExportManager();

            STBLManager.Reset();
            PythonScriptManager.Reset();

            try
            {
                foreach (var element in GetElements(Project.I))
                {
                    ExportElement(element);
                }

                STBLManager.I.QueueStringTable(export);
                export.QueueCustomImages();
                export.package.Save(fileName);
                PythonScriptManager.Current.Save(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            }
            finally
            {
                Current = null;
            }

            Exported?.Invoke(export.ErrorMessages);
        }

        /// <summary>
        /// Exports each enabled component of the parent (an element or a list) in order, each
        /// given the same tuning, SimData and parameters.
        /// </summary>
        public static void ExportComponents(IHasCompos parent, TuningPart tuning, SimDataHandler simDataHandler = null, object parameters = null)
        {
            foreach (var component in parent.GetAllCompos(true).ToList())
            {
                if (component.Plug is IExportableTuningCompo exportable)
                {
                    exportable.OnExport(new ExportScriptParams { Compo = component, Tun = tuning, SimDataHandler = simDataHandler }, parameters);
                }
                else if (component.Plug is ILegacyExportableTuningCompo legacy)
                {
                    legacy.GetExportScript(component, parameters)?.Invoke(component, tuning, simDataHandler);
                }
            }
        }

        /// <summary>
        /// The images imported into the project, each a PNG resource under the key its file name
        /// holds.
        /// </summary>
        private void QueueCustomImages()
        {
            foreach (var file in Directory.GetFiles(Project.GetDirectoryName(Project.I.Id, CustomImageManager.CustomImagesDirectory), "*.png"))
            {
                using (var stream = File.OpenRead(file))
                {
                    QueueTGIResource(stream, 0x2F7D0004, ulong.Parse(ImageSelectorItem.CreateFromPath(file).InstanceKey, NumberStyles.HexNumber));
                }
            }
        }

        /// <summary>
        /// The source is a component, an element or null.
        /// </summary>
        public void LogError(object source, string message)
        {
            var label = (source as IHasSettableLabel)?.Label;

            ErrorMessages.Add(label == null ? message : $"{label}: {message}");
        }

        /// <summary>
        /// Takes a copy of the whole stream, wherever it is positioned. An empty stream adds
        /// nothing; a resource queued again under the same key replaces the first.
        /// </summary>
        public void QueueTGIResource(Stream stream, uint type, ulong instance, uint group = 0)
        {
            var copy = new MemoryStream();

            stream.Position = 0;
            stream.CopyTo(copy);

            if (copy.Length > 0)
            {
                package.Add(type, group, instance, copy.ToArray());
            }
        }

        /// <summary>
        /// The elements below the node, each before the elements nested in it.
        /// </summary>
        private static IEnumerable<Element> GetElements(ProjectOrProjectNode node)
        {
            foreach (var element in node.ChildNodes.OfType<Element>().ToList())
            {
                yield return element;

                foreach (var nested in GetElements(element))
                {
                    yield return nested;
                }
            }
        }

        /// <summary>
        /// An element with an enabled snippet component is exported as a snippet; its clones are
        /// elements nested in it.
        /// </summary>
        private static void ExportElement(Element element)
        {
            var isSnippet = IsSnippetComponentPlug.GetEnabledComponent(element) != null;

            (element.Plug as IExportableElement)?.PrepareForExport(element, isSnippet);
        }
    }
}
