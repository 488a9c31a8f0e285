using System.Windows.Forms;

namespace BwProjectCtrl
{
    /// <summary>
    /// The folder tree of BwProjects; it uses only what TreeView offers.
    /// </summary>
    class DbTreeView : TreeView
    {
    }
}
