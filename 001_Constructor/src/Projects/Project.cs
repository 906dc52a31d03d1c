using System;
using System.IO;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Utilities;

namespace Constructor.Projects
{
    /// <summary>
    /// The open project: the root of the node tree. Each project has a folder
    /// Projects/&lt;Id&gt;/ in the working directory, holding its header as XML and its node tree
    /// in binary form.
    /// </summary>
    public class Project : ProjectOrProjectNode, ISerializable
    {
        /// <summary>
        /// The version written to new files; readers accept every version up to it.
        /// </summary>
        public const int FileVersion = 6;

        internal const string BodyFileName = "Project.dat";
        internal const string HeaderFileName = "Header.xml";
        internal const string ProjectsDirectory = "Projects";

        private bool needsSave;

        private Project(ProjectHeader header)
        {
            Header = header;
        }

        /// <summary>
        /// Raised when a project has been created or loaded and is the open one.
        /// </summary>
        public static event Action<Project> Opened;

        /// <summary>
        /// The open project, or null before one is opened.
        /// </summary>
        public static Project I { get; private set; }

        public ProjectHeader Header { get; }

        public string Id => Header?.Id;

        public bool NeedsSave
        {
            get
            {
                return needsSave;
            }

            set
            {
                if (needsSave == value)
                {
                    return;
                }

                needsSave = value;
                OnPropertyChanged("NeedsSave");
            }
        }

        /// <summary>
        /// Gives the header its id "{User}_{Name}", saves the new project and opens it.
        /// </summary>
        public static Project Create(ProjectHeader header)
        {
            header.Id = $"{header.User}_{header.Name}";
            NodeKeyManager.UsedKeys.Clear();

            var project = new Project(header);

            project.InvokeAutosave();

            return Open(project);
        }

        /// <summary>
        /// Returns the project's folder, or a folder inside it, creating it if needed.
        /// </summary>
        public static string GetDirectoryName(string projectId, string subDirectory)
        {
            var directory = Path.Combine(ProjectsDirectory, projectId, subDirectory ?? string.Empty);

            Directory.CreateDirectory(directory);

            return directory;
        }

        public static Project Load(string id)
        {
            NodeKeyManager.UsedKeys.Clear();

            var directory = GetDirectoryName(id, null);
            var project = new Project(XmlLoader.LoadFile<ProjectHeader>(Path.Combine(directory, HeaderFileName)));

            BinaryHelper.DeserializeFile(project, Path.Combine(directory, BodyFileName));

            return Open(project);
        }

        public override void FlagForAutosave()
        {
            NeedsSave = true;
        }

        /// <summary>
        /// Writes the header and the node tree into the project's folder.
        /// </summary>
        public void InvokeAutosave()
        {
            var directory = GetDirectoryName(Id, null);

            XmlSaver.SaveFile(Header, Path.Combine(directory, HeaderFileName));
            BinaryHelper.SerializeFile(this, Path.Combine(directory, BodyFileName));
            NeedsSave = false;
        }

        private static Project Open(Project project)
        {
            I = project;
            Opened?.Invoke(project);

            return project;
        }

        void ISerializable.Deserialize(BinaryReader b, object parameter)
        {
            ReadChildNodes(b, new ProjectLoadData { FileVersion = b.ReadInt32() });
        }

        void ISerializable.Serialize(BinaryWriter b, object parameter)
        {
            b.Write(FileVersion);
            WriteChildNodes(b);
        }
    }
}
