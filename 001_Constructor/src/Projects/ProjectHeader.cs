using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constructor.Utilities;
using Constructor.ViewModels;

namespace Constructor.Projects
{
    /// <summary>
    /// The descriptive part of a project, saved as XML beside the project's body so projects can
    /// be listed without reading them whole.
    /// </summary>
    public class ProjectHeader : ObservableObject
    {
        private string id;
        private string name;

        public string ContactEmail { get; set; }

        public string ContactUrl { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// "{User}_{Name}"; it names the project's folder.
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                OnPropertyChanged("Name");
            }
        }

        public string User { get; set; }

        /// <summary>
        /// Reads the header of every project folder; folders without a readable header are
        /// skipped.
        /// </summary>
        public static IEnumerable<ProjectHeader> LoadAll()
        {
            Directory.CreateDirectory(Project.ProjectsDirectory);

            return Directory.GetDirectories(Project.ProjectsDirectory)
                .Select(dir => TryLoad(Path.Combine(dir, Project.HeaderFileName)))
                .Where(header => header != null)
                .ToList();
        }

        private static ProjectHeader TryLoad(string fileName)
        {
            try
            {
                return XmlLoader.LoadFile<ProjectHeader>(fileName);
            }
            catch (System.InvalidOperationException)
            {
                return null;
            }
        }
    }
}
