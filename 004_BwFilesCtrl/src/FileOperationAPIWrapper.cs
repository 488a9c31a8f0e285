using Microsoft.VisualBasic.FileIO;

namespace BwFilesCtrl
{
    /// <summary>Deletes a file into the recycle bin, so that it can be restored.</summary>
    public static class FileOperationAPIWrapper
    {
        public static bool MoveToRecycleBin(string path)
        {
            FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            return true;
        }
    }
}
