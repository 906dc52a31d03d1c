namespace Constructor.Projects
{
    /// <summary>
    /// Passed to every object read from a project file.
    /// </summary>
    public class ProjectLoadData
    {
        /// <summary>
        /// The format version the file was written with; readers skip fields older files lack.
        /// </summary>
        public int FileVersion { get; set; }
    }
}
