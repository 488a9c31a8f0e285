/*
 * Plain data holder for one PROPFIND entry. FinishPropfind fills it and PropfindComplete passes it
 * on; each property only reads or writes its backing field.
 */
namespace Webdav
{
    public class WebdavItemInfo
    {
        private string _href;
        private string _name;
        private string _thumbnailUrl;
        private string _relativePath;
        private string _xmlStr;
        private bool _isFolder;

        public string Href { get => _href; set => _href = value; }
        public string Name { get => _name; set => _name = value; }
        public string ThumbnailUrl { get => _thumbnailUrl; set => _thumbnailUrl = value; }
        public string RelativePath { get => _relativePath; set => _relativePath = value; }
        public string XmlStr { get => _xmlStr; set => _xmlStr = value; }
        public bool IsFolder { get => _isFolder; set => _isFolder = value; }
    }
}
