/*
 * Lists the items of a Windows special folder through the Shell32 COM Shell object. Each
 * FolderItem's path, name, size and modify date are copied into a plain ShellFolderItem. When the
 * Control Panel is requested with fixedControlPanelAsSystem32 set, the System folder is read
 * instead and filtered to names ending in .cpl.
 */
namespace MyLib.COM
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Shell32;

    /// <summary>
    /// 特殊フォルダーのアイテム
    /// </summary>
    public class ShellFolderItem
    {
        /// <summary>パス</summary>
        public string FilePath { get; set; }

        /// <summary>表示名</summary>
        public string FileName { get; set; }

        /// <summary>サイズ（バイト）</summary>
        public string FileSize { get; set; }

        /// <summary>更新日時</summary>
        public DateTime ModifyedDate { get; set; }
    }

    /// <summary>
    /// Shell.Application による特殊フォルダーの一覧取得クラス
    /// </summary>
    public class ShellFolder
    {
        /// <summary>
        /// 特殊フォルダーのアイテム一覧を取得する
        /// </summary>
        /// <param name="csidl">特殊フォルダー</param>
        /// <param name="fixedControlPanelAsSystem32">コントロールパネルをSystem32の.cplファイルで表示するか</param>
        /// <returns>アイテム一覧。失敗時はnull</returns>
        public List<ShellFolderItem> GetShellFolderItems(ShellSpecialFolderConstants csidl, bool fixedControlPanelAsSystem32)
        {
            // System32固定のときはシステムフォルダーの.cplファイルだけを並べる
            bool bSystem32 = fixedControlPanelAsSystem32 && csidl == ShellSpecialFolderConstants.ssfCONTROLS;

            try
            {
                Shell shell = new Shell();
                // NameSpace returns null for a folder the shell cannot open. The call to Items()
                // then throws, and the catch returns null.
                Folder folder = shell.NameSpace(bSystem32 ? ShellSpecialFolderConstants.ssfSYSTEM : csidl);
                List<ShellFolderItem> items = new List<ShellFolderItem>();

                foreach (FolderItem folderItem in folder.Items())
                {
                    // The match is case-sensitive, so a name ending in .CPL is skipped.
                    if (bSystem32 && !folderItem.Name.EndsWith(".cpl"))
                    {
                        continue;
                    }

                    ShellFolderItem item = new ShellFolderItem();
                    item.FilePath = folderItem.Path;
                    item.FileName = folderItem.Name;
                    // The size is kept as the text of its number, so 1024 becomes "1024" and not a
                    // formatted size.
                    item.FileSize = folderItem.Size.ToString();
                    item.ModifyedDate = folderItem.ModifyDate;
                    items.Add(item);
                }

                return items;
            }
            catch (Exception e)
            {
                // Any failure, whether in creating the COM object or in reading an item, discards
                // the items gathered so far and returns null rather than a partial list.
                Debug.WriteLine(e.Message);
                return null;
            }
        }
    }
}
