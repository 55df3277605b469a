// Stands in for the ExplorerTreeView shell folder tree control (designer part).
namespace ExplorerTreeView
{
    partial class ExplorerTreeView
    {
        private ExplorerTreeViewWnd treeViewWnd;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        ///  コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewWnd = new ExplorerTreeViewWnd();
            this.SuspendLayout();
            // 
            // treeViewWnd
            // 
            this.treeViewWnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewWnd.HideSelection = false;
            this.treeViewWnd.Name = "treeViewWnd";
            // 
            // ExplorerTreeView
            // 
            this.Controls.Add(this.treeViewWnd);
            this.Name = "ExplorerTreeView";
            this.ResumeLayout(false);

        }
    }
}
