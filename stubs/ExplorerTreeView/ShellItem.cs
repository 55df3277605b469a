// Stands in for ExplorerTreeView's ShellItem (a shell namespace item held in each tree node's Tag).
namespace ExplorerTreeView
{
    /// <summary>
    /// ツリーノードのシェル項目（表示名とパス）
    /// </summary>
    public class ShellItem
    {
        private readonly string path;

        internal ShellItem(string displayName, string path)
        {
            DisplayName = displayName;
            this.path = path;
        }

        public string DisplayName { get; }

        // 実フォルダーは絶対パス、コンピューターはコンピューター名、ゴミ箱・コントロール パネルは ""
        public string GetPath()
        {
            return path;
        }
    }
}
