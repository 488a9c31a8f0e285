/*
 * Pairs a menu index string with a file name string in one mutable object.
 */
namespace BelreVex
{
    internal class MenuBinderCls
    {
        private string _menuIndex;
        private string _fileName;

        public string MenuIndex
        {
            get => _menuIndex;
            set => _menuIndex = value;
        }

        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        /// <summary>
        /// Stores both arguments as given, with no checks, so null or empty strings pass through;
        /// either value can be replaced later through its property.
        /// </summary>
        public MenuBinderCls(string MenuIndex, string FileName)
        {
            _menuIndex = MenuIndex;
            _fileName = FileName;
        }
    }
}
