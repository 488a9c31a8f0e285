/*
 * A tree node that carries the WebDAV item it shows, through its Info property.
 */
using Webdav;

namespace CyriTec
{
    class WebdavTreeNode : System.Windows.Forms.TreeNode
    {
        private WebdavItemInfo _info;
        public WebdavItemInfo Info
        {
            get { return _info; }
            set { _info = value; }
        }
    }
}
