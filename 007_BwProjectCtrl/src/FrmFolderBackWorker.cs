using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;

namespace BwProjectCtrl
{
    /// <summary>
    /// Test window of BwProjects.ReportFolders_Test: lists the loaded folders below the selected node of a
    /// tree and, when asked, creates them under the project's local catalog.
    /// </summary>
    public class FrmFolderBackWorker : Form
    {
        private ListBox listBox1 = new ListBox();

        public FrmFolderBackWorker()
        {
            listBox1.Dock = DockStyle.Fill;
            ClientSize = new Size(480, 300);
            Controls.Add(listBox1);
        }

        public void DoReportFolders(TreeView Tree, bool CreateFolderStructure)
        {
            Report(Tree.SelectedNode.Nodes, CreateFolderStructure);
        }

        private void Report(TreeNodeCollection Nodes, bool CreateFolderStructure)
        {
            foreach (TreeNode node in Nodes)
            {
                listBox1.Items.Add(node.FullPath);
                string catalog = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", node.Tag as ProjectNodeTag, "");
                if (CreateFolderStructure && catalog != "")
                    Directory.CreateDirectory(catalog + "\\" + node.FullPath);
                Report(node.Nodes, CreateFolderStructure);
            }
        }
    }

    /// <summary>
    /// Constructed by BwProjects.MakeFolders_Test only.
    /// </summary>
    class ReporterClass
    {
    }
}
