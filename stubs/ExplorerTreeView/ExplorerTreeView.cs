// Stands in for the ExplorerTreeView shell folder tree control: a UserControl holding the tree.
using System.Windows.Forms;

namespace ExplorerTreeView
{
    public delegate void TreeviewExpandEventHandler(object sender, TreeViewEventArgs e);
    public delegate void RightMouseDownHandler(object sender, MouseEventArgs e);

    /// <summary>
    /// フォルダーツリーのコントロール
    /// </summary>
    public partial class ExplorerTreeView : UserControl
    {
        public ExplorerTreeView()
        {
            InitializeComponent();
        }

        // 中のツリービュー（ExplorerTreeViewWnd）
        public TreeView ActiveTreeView
        {
            get { return treeViewWnd; }
        }
    }
}
