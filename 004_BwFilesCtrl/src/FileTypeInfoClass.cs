namespace BwFilesCtrl
{
    /// <summary>A file extension (without dot) and the type name shown for it.</summary>
    public class FileTypeInfoClass
    {
        public string FilePrefix;
        public string FiletypeName;

        public FileTypeInfoClass(string FilePrefix, string FiletypeName)
        {
            this.FilePrefix = FilePrefix;
            this.FiletypeName = FiletypeName;
        }
    }
}
