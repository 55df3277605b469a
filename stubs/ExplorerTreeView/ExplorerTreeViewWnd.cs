// Stands in for ExplorerTreeView's inner shell tree window: a TreeView of the real folders, loaded on expand.
using System;
using System.IO;
using System.Windows.Forms;

namespace ExplorerTreeView
{
    /// <summary>
    /// デスクトップを根とするフォルダーツリー
    /// </summary>
    public class ExplorerTreeViewWnd : TreeView
    {
        public event TreeviewExpandEventHandler expandEvent;
        public event RightMouseDownHandler rightMouseDownEvent;

        public ExplorerTreeViewWnd()
        {
            // デスクトップが無ければホームフォルダー
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (!Directory.Exists(desktop))
            {
                desktop = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
            AddNode(Nodes, "デスクトップ", desktop).Expand();
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, string displayName, string path)
        {
            TreeNode node = nodes.Add(displayName);
            node.Tag = new ShellItem(displayName, path);
            // 展開時に読み込むまでの仮ノード（Tag なし）
            if (path != "")
            {
                node.Nodes.Add("");
            }
            return node;
        }

        // 展開のたびに子ノードを読み込み直す
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            TreeNode node = e.Node;
            string path = ((ShellItem)node.Tag).GetPath();
            node.Nodes.Clear();
            if (node.Parent == null)
            {
                AddNode(node.Nodes, "コンピューター", SystemInformation.ComputerName);
                AddNode(node.Nodes, Environment.UserName, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                AddNode(node.Nodes, "ゴミ箱", "");
                AddNode(node.Nodes, "コントロール パネル", "");
            }
            if (path == SystemInformation.ComputerName)
            {
                AddNode(node.Nodes, "ファイル システム", "/");
                return;
            }
            DirectoryInfo[] dirs;
            try
            {
                dirs = new DirectoryInfo(path).GetDirectories();
            }
            catch (Exception)
            {
                return; // 読めないフォルダーは子なし
            }
            Array.Sort(dirs, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            foreach (DirectoryInfo dir in dirs)
            {
                if ((dir.Attributes & FileAttributes.Hidden) == 0)
                {
                    AddNode(node.Nodes, dir.Name, dir.FullName);
                }
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            expandEvent?.Invoke(this, e);
        }

        // 右クリックしたノードを選択してから通知する
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    SelectedNode = node;
                }
                rightMouseDownEvent?.Invoke(this, e);
            }
        }
    }
}
