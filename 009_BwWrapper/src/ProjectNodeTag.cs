/*
 * Carries the data for one node of a project tree: numeric and text identifiers, a title and its
 * field, a metadata template reference, a depth level, the flags IsProject, IsResolved, IsDummy
 * and DataFetched, and a local path. Every member is a get/set wrapper over a private field, with
 * no logic or validation.
 */
namespace BwWrapper
{
    public class ProjectNodeTag
    {
        /// <summary>
        /// The string fields have no initializer, so Name, ProjectNumber, Title, TitleField and
        /// LocalPath read as null until assigned.
        /// </summary>
        private int _id;
        private string _name;
        private string _projectNumber;
        private int _metadataTemplate_ID;
        private int _idField;
        private string _title;
        private string _titleField;
        private int _level;
        private bool _isProject;
        private bool _isResolved;
        private bool _isDummy;
        /// <summary>
        /// This is the only explicit initializer, and it matches the default; the other bools and
        /// ints also start as false and zero.
        /// </summary>
        private bool _dataFetched = false;
        private string _localPath;
        public int Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }
        public string ProjectNumber { get => _projectNumber; set => _projectNumber = value; }
        public int MetadataTemplate_ID { get => _metadataTemplate_ID; set => _metadataTemplate_ID = value; }
        public int IdField { get => _idField; set => _idField = value; }
        public string Title { get => _title; set => _title = value; }
        public string TitleField { get => _titleField; set => _titleField = value; }
        public int Level { get => _level; set => _level = value; }
        public bool IsProject { get => _isProject; set => _isProject = value; }
        public bool IsResolved { get => _isResolved; set => _isResolved = value; }
        public bool IsDummy { get => _isDummy; set => _isDummy = value; }
        public bool DataFetched { get => _dataFetched; set => _dataFetched = value; }
        public string LocalPath { get => _localPath; set => _localPath = value; }
    }
}
