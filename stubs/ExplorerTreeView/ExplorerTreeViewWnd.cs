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
        }
    }
}
