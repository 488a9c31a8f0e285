/*
 * Holds a project's name, identifier and folder name, plus a flag for overriding the name, as
 * plain settable properties with no validation.
 */
namespace BwWrapper
{
    public class ProjectInfo
    {
        /// <summary>
        /// The strings start empty rather than null, so an instance made with the parameterless
        /// constructor returns empty strings until they are set.
        /// </summary>
        private string _projectName = "";
        private string _projectId = "";
        private string _folderName = "";
        private bool _overrideProjectName = false;

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public string ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        public string FolderName
        {
            get { return _folderName; }
            set { _folderName = value; }
        }

        public bool OverrideProjectName
        {
            get { return _overrideProjectName; }
            set { _overrideProjectName = value; }
        }

        /// <summary>
        /// Stores the four arguments exactly as given, so null arguments replace the empty-string
        /// defaults with null.
        /// </summary>
        public ProjectInfo(string ProjectName, string ProjectId, string FolderName, bool OverrideProjectName)
        {
            _projectName = ProjectName;
            _projectId = ProjectId;
            _folderName = FolderName;
            _overrideProjectName = OverrideProjectName;
        }

        public ProjectInfo()
        { }

    }
}
