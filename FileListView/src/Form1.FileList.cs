/*
 * Runs the program's entry point with a single-instance guard and drives the file list pane of the
 * main form. Selecting a folder node stores its path in FolderPath and fills FileListView either
 * from a real directory through fileView or from a shell special folder through
 * fileViewOfSpecialFolder, which sets bSpecialFolderMode so that file operations are disabled
 * there. Refresh requests go through UpdateListView, which picks the listing again by searching
 * the header text that the selection handler wrote. Menu, context menu and drag-and-drop handlers
 * build each file's full path by joining FolderPath with the selected item's text, act on the
 * file, and then list the folder again.
 */
namespace FileListView
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;

    using AxWMPLib;
    using ExplorerTreeView;
    using MyLib;
    using MyLib.COM;
    using MyLib.Win32;
    using Shell32;

    using Message = System.Windows.Forms.Message;

    /// <summary>
    /// メインフォームクラス
    /// </summary>
    public partial class Form1 : Form
    {
        // LOCK_EX | LOCK_NB (6) で取れなければ他のプロセスが起動中
        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        /// <summary>メインメソッド</summary>
        /// <param name="argv">引数配列</param>
        [STAThread]
        private static void Main(string[] argv)
        {
            // UIスレッドで処理ができない例外はApplication_ThreadExceptionへ飛ぶ
            Application.ThreadException += Application_ThreadException;

            // UIスレッド以外で処理ができない例外はAppication_UnhandledExceptionへ飛ぶ
            Thread.GetDomain().UnhandledException += Appication_UnhandledException;

            // 多重起動チェック
            Mutex formMutex = new Mutex(false, Application.ProductName);

            // Mono の名前付き Mutex はプロセスをまたがないので、Unix ではロックファイルも flock で押さえる
            FileStream lockFile = null;
            // A path separator of '/' marks a Unix-style system, where a per-user lock file in the
            // temp directory is opened as well; the user name in the file name lets each user run
            // one instance.
            if (Path.DirectorySeparatorChar == '/')
            {
                lockFile = new FileStream(Path.Combine(Path.GetTempPath(), Application.ProductName + "-" + Environment.UserName + ".lock"), FileMode.OpenOrCreate);
            }

            // WaitOne(0, false) returns at once instead of waiting. Because of short-circuit
            // evaluation, flock is only tried after the mutex was taken. A nonzero flock result
            // means another process holds the exclusive lock, so the refusal branch runs.
            if (formMutex.WaitOne(0, false) && (lockFile == null || flock((int)lockFile.SafeFileHandle.DangerousGetHandle(), 6) == 0))
            {
                // Visual styles and the text rendering default have to be set before the first
                // window exists, which is why both calls come before new Form1.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Run blocks until the main form closes; the command-line arguments are handed to
                // the form's constructor.
                Application.Run(new Form1(argv));
                // Only this branch owns the mutex, so only this branch releases it; releasing a
                // mutex the thread does not own throws.
                formMutex.ReleaseMutex();
            }
            else
            {
                // Another instance holds the mutex or the lock file, so this process shows a
                // notice and ends without creating the form.
                MessageBox.Show("すでに起動しています。", "二重起動", MessageBoxButtons.OK);
                Application.Exit();
            }

            // Closing the mutex handle runs on both branches, after the release on the success
            // path.
            formMutex.Close();
        }

        /// <summary>
        /// UIスレッドで不正処理が発生した場合に処理されるイベント。
        /// このイベント処理によって例外の発生を知ることができるが、
        /// 回復することはできない
        /// </summary>
        /// <param name="sender">エラー発生源</param>
        /// <param name="e">エラー情報</param>
        public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // The handler only reports the message; because a ThreadException handler is attached,
            // Windows Forms treats the exception as handled and the message loop keeps running.
            MessageBox.Show(Form1.ActiveForm, e.Exception.Message, "ThreadException例外");
        }

        /// <summary>
        /// 捕捉されない処理例外が発生した場合に処理されるイベント
        /// このイベント処理によって例外の発生を知ることができるが、
        /// 回復することはできません。
        /// </summary>
        /// <param name="sender">例外発生元</param>
        /// <param name="e">発生した例外</param>
        public static void Appication_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so a thrown value that is not an Exception
            // becomes null here and no dialog is shown.
            Exception ex = e.ExceptionObject as System.Exception;

            if (ex != null)
            {
                MessageBox.Show(Form1.ActiveForm, ex.Message, "ThreadException例外");
            }
        }

        //------------------------------------
        // ボタンイベントハンドラ
        //------------------------------------

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Exit closes the forms, which makes Application.Run in Main return so the mutex is
            // released and closed there.
            Application.Exit();
        }

        //------------------------------------
        // ファイル操作メソッド
        //------------------------------------

        #region ディレクトリ/ファイル操作

        private void FolderTreeView_AfterSelect(object source, TreeViewEventArgs e)
        {
            // Every tree node carries a ShellItem in its Tag; the cast throws if a node holds
            // anything else.
            ShellItem item = (ShellItem)e.Node.Tag;
            string displayName = item.DisplayName;

            // FolderPath is stored before the special-folder checks, so later handlers see the
            // shell item's path even for the recycle bin or control panel; virtual folders give an
            // empty or non-rooted path that those handlers test for.
            this.FolderPath = item.GetPath();

            // Special folders are recognized only by display name, in Japanese and English
            // spellings; a name in any other language falls through to the ordinary directory
            // listing.
            if (displayName == "ゴミ箱" || displayName == "ごみ箱" || displayName == "Recycle Bin")
            {
                FileHeadTextBox.Text = "ファイル一覧（" + displayName + "）";
                // The header text must contain the display name, because UpdateListView later
                // finds the special folder again by searching this text.
                fileViewOfSpecialFolder(ShellSpecialFolderConstants.ssfBITBUCKET);

                return;
            }
            else if (displayName == "コントロール パネル" || displayName == "Control Panel")
            {
                FileHeadTextBox.Text = "ファイル一覧（" + displayName + "）";
                fileViewOfSpecialFolder(ShellSpecialFolderConstants.ssfCONTROLS);

                return;
            }
            
            // An empty path with a display name shows that name in the header; fileView then just
            // empties the list, since it returns early for an empty path.
            if (this.FolderPath == string.Empty)
            {
                if (displayName != string.Empty)
                {
                    this.FileHeadTextBox.Text = "ファイル一覧（" + displayName + "）";
                }
                else
                {
                    this.FileHeadTextBox.Text = "ファイル一覧";
                }
            }
            else
            {
                FileHeadTextBox.Text = "ファイル一覧（" + this.FolderPath + "）";
            }

            this.fileView(this.FolderPath);
        }

        /// <summary>
        /// ディレクトリツリーを網羅状態にしてフォーカスを設定
        /// </summary>
        private void FillDirectoryTree()
        {
            // Only moves focus to the top-level control that contains the folder tree; no nodes
            // are loaded here.
            FolderTreeView.TopLevelControl.Focus();
        }

        /// <summary>
        /// 特殊ディレクトリのファイル一覧を表示
        /// </summary>
        /// <param name="csidl">表示したい特殊ディレクトリのCSIDL</param>
        private bool fileViewOfSpecialFolder(ShellSpecialFolderConstants csidl)
        {
            // The special mode flag is set before any listing work, so delete, copy and the
            // context menu stay disabled even when the listing below fails.
            this.bSpecialFolderMode = true;

            // ファイルビューのクリア
            this.ControlClear(true);

            ShellFolder shellFolder = new ShellFolder();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Drawing is suspended for the whole fill; the matching EndUpdate is in the
                // finally block, so it runs on every way out.
                this.FileListView.BeginUpdate(); // ListviewItem全体を一時的にアップデートを中止
                // ListViewの項目を削除
                if (this.FileListView.Items != null && this.FileListView.Items.Count > 0)
                {
                    this.FileListView.Items.Clear();
                }

                ListViewItem lsvItem = null;

                // A null result ends the method with false; the return sits inside try, so the
                // finally block still ends the update and restores the cursor.
                List<ShellFolderItem> shellFolderItems = shellFolder.GetShellFolderItems(csidl, this.bFixedControllPanelPath);
                if (shellFolderItems == null)
                {
                    return false;
                }

                // While nAccessCount is negative and the control panel path is fixed, each control
                // panel item's icon index is requested once in the normal icon state and the
                // result is discarded before the real fill.
                if (this.nAccessCount < 0 && this.bFixedControllPanelPath && csidl == ShellSpecialFolderConstants.ssfCONTROLS)
                {
                    foreach (ShellFolderItem shellFolderItem in shellFolderItems)
                    {
                        this.sysilsSmall.IconIndex(
                            shellFolderItem.FilePath, false, SystemImageList.ShellIconStateConstants.ShellIconStateNormal);
                    }
                } // if

                // nIndex is reset for each item so a failed lookup cannot leave the previous
                // item's icon value in place.
                int nIndex = 0;
                MyLib.Win32.LVITEM item;

                foreach (ShellFolderItem fileItem in shellFolderItems)
                {
                    nIndex = 0;

                    try
                    {
                        // Control panel items use the two-argument lookup with false and keep the
                        // full value; other special folders use true and keep only the low 24 bits
                        // as the image index, e.g. 0x02000005 gives image index 5.
                        if (csidl == ShellSpecialFolderConstants.ssfCONTROLS)
                        {
                            nIndex = this.sysilsSmall.IconIndex(fileItem.FilePath, false);
                            lsvItem = new ListViewItem(fileItem.FileName, nIndex);
                        }
                        else
                        {
                            nIndex = this.sysilsSmall.IconIndex(fileItem.FilePath, true);
                            lsvItem = new ListViewItem(fileItem.FileName, (nIndex & 0x00FFFFFF));
                        }

                        lsvItem = this.FileListView.Items.Add(lsvItem);

                        item = new MyLib.Win32.LVITEM();
                        item.stateMask = 0x0F00;
                        // The bits above the image index are moved into the item state: for
                        // 0x02000005, shifting right by 16 gives 0x0200, and masking with 0x0F00
                        // keeps 0x0200; the state mask limits the change to those same bits.
                        item.state = (nIndex >> 16) & 0x0F00;

                        // The message is sent with the index that Items.Add assigned, so it
                        // targets the row just inserted.
                        MyLib.Win32.API.SendMessage(this.FileListView.Handle, 0x102B, lsvItem.Index, ref item);
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message);
                        MessageBox.Show(e.Message, "ListItem行挿入エラー", MessageBoxButtons.OK);
                        // If the icon step fails, a plain text row is added so that lsvItem is set
                        // for the sub-item code below.
                        lsvItem = this.FileListView.Items.Add(fileItem.FileName);
                    }

                    try
                    {
                        // A failure while adding the size is reported and replaced by an empty
                        // cell, so the column positions stay aligned.
                        lsvItem.SubItems.Add(fileItem.FileSize);
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message);
                        MessageBox.Show(e.Message, "Listitem列エラー", MessageBoxButtons.OK);
                        lsvItem.SubItems.Add("");
                    }

                    // This row gets the same 11 sub-items as a row from fileView, so
                    // ListViewItemComparer column indices mean the same in both views; the first
                    // date column stays empty and the modified date goes into the second one.
                    lsvItem.SubItems.Add("");
                    // new DateTime(0) is the smallest DateTime, so an item with no stored date
                    // gets an empty cell instead of a date.
                    if (fileItem.ModifyedDate > new DateTime(0))
                    {
                        lsvItem.SubItems.Add(fileItem.ModifyedDate.ToShortDateString());
                    }
                    else
                    {
                        lsvItem.SubItems.Add("");
                    }

                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                    lsvItem.SubItems.Add("");
                } // foreach
            }
            catch (IOException e)
            {
                // An I/O failure anywhere in the listing ends the method with false; the rows
                // added so far stay in the list.
                Debug.WriteLine(e.Message);
                return false;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                // This finally block runs for the successful path, for the early return false and
                // for both catch blocks.
                this.FileListView.EndUpdate(); // アイテムのアップデート終了

                // 強制アップデートのみアクセスカウンタをプラス
                if (this.nAccessCount < 0 && this.bFixedControllPanelPath
                    && csidl == ShellSpecialFolderConstants.ssfCONTROLS)
                {
                    // The counter is only incremented under the same condition that caused the
                    // icon prefetch, so it counts forced control panel listings.
                    this.nAccessCount++;
                }

                // 初回起動時更新
                if (this.nAccessCount == -1)
                {
                    // For example, if the counter stands at -2, one control panel listing raises
                    // it to -1 and clicks the update menu; that goes through UpdateListView back
                    // to this method, which raises the counter to 0, so no further click follows.
                    this.menuUpdate.PerformClick();
                }

                Cursor.Current = Cursors.Default;
            }

            // Success is reported even when some rows fell back to plain text, since those
            // failures were handled per item.
            return true;
        }

        /// <summary>
        /// 指定したフォルダー内のファイルをListViewに表示する。
        /// フォルダーはnullでないこと
        /// </summary>
        /// <param name="aPath">表示するフォルダーの絶対パス</param>
        private void fileView(string aPath)
        {
            // 特殊フォルダーのファイル一覧表示フラグを解除する
            this.bSpecialFolderMode = false;

            // The special mode flag is cleared first; an empty path only empties the list and
            // returns, without ControlClear and without changing the header.
            if (aPath == string.Empty)
            {
                // リストビューのアイテムを初期化
                if (this.FileListView.Items.Count > 0)
                {
                    this.FileListView.Items.Clear();
                }
                return;
            }

            // ファイルビューのクリア
            this.ControlClear(true);

            // 指定フォルダー直下のファイル検索
            DirectoryInfo aInfo = null;

            try
            {
                // A malformed path fails in the DirectoryInfo constructor and is reported here; a
                // directory that does not exist fails later in GetFileSystemInfos and goes to the
                // IOException handler.
                aInfo = new DirectoryInfo(aPath);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                MessageBox.Show(e.Message, "", MessageBoxButtons.OK);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.FileListView.BeginUpdate(); // ListviewItem全体を一時的にアップデートを中止

                // ListViewの項目を削除
                this.FileListView.Items.Clear();

                ListViewItem lsvItem = null;
                // Files and subdirectories come back together; the directories are filtered out in
                // the loop below.
                FileSystemInfo[] fileInfos = aInfo.GetFileSystemInfos();
                string fName;
                int nIndex;
                MyLib.Win32.LVITEM item;
                FileInfo file;
                FileAttributes attributes;

                // ファイル一覧の表示
                foreach (FileSystemInfo fileInfo in fileInfos)
                {
                    // Only entries without the Directory attribute and with a non-empty name
                    // become rows.
                    if ((fileInfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory
                        && fileInfo.Name != null && !(fileInfo.Name == ""))
                    {
                        fName = "";
                        // The icon path is joined from FolderPath: "C:\" gives "C:\a.txt", while
                        // "C:\Data" needs the separator and gives "C:\Data\a.txt".
                        if (this.FolderPath.EndsWith("\\"))
                        {
                            fName = this.FolderPath + fileInfo.Name;
                        }
                        else
                        {
                            fName = this.FolderPath + "\\" + fileInfo.Name;
                        }

                        try
                        {
                            // The single-argument lookup result is used directly as the image
                            // index, and its upper bits are moved into the item state in the same
                            // way as in fileViewOfSpecialFolder.
                            nIndex = this.sysilsSmall.IconIndex(fName);
                            lsvItem = new ListViewItem(fileInfo.Name, nIndex);

                            // Items.Add returns the item it added, whose Index is then used for
                            // the state message.
                            lsvItem = this.FileListView.Items.Add(lsvItem);

                            item = new MyLib.Win32.LVITEM();
                            item.stateMask = 0x0F00;
                            item.state = (nIndex >> 16) & 0x0F00;

                            MyLib.Win32.API.SendMessage(this.FileListView.Handle, 0x102B, lsvItem.Index, ref item);
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message);
                            MessageBox.Show(e.Message);
                            // A failed icon step still leaves a text-only row so the sub-items
                            // below have an item to attach to.
                            lsvItem = this.FileListView.Items.Add(fileInfo.Name);
                        }

                        try
                        {
                            // The size is read through a new FileInfo for the entry's full path; a
                            // failure becomes an empty size cell.
                            file = new FileInfo(fileInfo.FullName);
                            if (file != null)
                            {
                                lsvItem.SubItems.Add(file.Length.ToString());
                            }
                            else
                            {
                                lsvItem.SubItems.Add("");
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message);
                            MessageBox.Show(e.Message);
                            lsvItem.SubItems.Add("");
                        }

                        // Column order after name and size is last access, last write and creation
                        // date, each as a short date.
                        lsvItem.SubItems.Add(fileInfo.LastAccessTime.ToShortDateString());
                        lsvItem.SubItems.Add(fileInfo.LastWriteTime.ToShortDateString());
                        lsvItem.SubItems.Add(fileInfo.CreationTime.ToShortDateString());

                        // Attributes are read once, and each flag becomes "*" or an empty cell in
                        // the fixed order System, Hidden, ReadOnly, Archive, Compressed,
                        // Encrypted, SparseFile.
                        attributes = fileInfo.Attributes;
                        if ((attributes & FileAttributes.System) == FileAttributes.System)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.Archive) == FileAttributes.Archive)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.Compressed) == FileAttributes.Compressed)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }

                        if ((attributes & FileAttributes.SparseFile) == FileAttributes.SparseFile)
                        {
                            lsvItem.SubItems.Add("*");
                        }
                        else
                        {
                            lsvItem.SubItems.Add("");
                        }
                    }
                }
            }
            catch (IOException e)
            {
                Debug.WriteLine(e.Message);
                // When the path is the computer name, the I/O error is only written to debug
                // output and no dialog appears.
                if (aPath == SystemInformation.ComputerName)
                {
                    return;
                }

                MessageBox.Show(e.Message);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                MessageBox.Show(e.Message, "", MessageBoxButtons.OK);
            }
            finally
            {
                // Runs after success and after either handled error, so the list is never left
                // with updates suspended.
                this.FileListView.EndUpdate(); // アイテムのアップデート終了
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region メニューイベントハンドラ

        // 
        // ファイルメニューイベントハンドラ
        //

        /// <summary>
        /// 修了メニューの押下イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuExit_Click(object sender, System.EventArgs e)
        {
            // The document reference is cleared before Exit so the form no longer holds it while
            // closing.
            if (this.oDocument != null)
            {
                this.oDocument = null;
            }

            Application.Exit();
        }
        
        // 
        // ヘルプメニューイベントハンドラ
        //

        /// <summary>
        /// バージョン情報メニューの押下イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuAbout_Click(object sender, System.EventArgs e)
        {
            // ShowDialog blocks the main form until the about dialog is closed.
            AboutDialg aboutDialg = new AboutDialg();
            aboutDialg.ShowDialog();
        }

        #endregion

        #region リストビューイベントハンドラ

        /// <summary>
        /// リストビューの列がクリックされた際の並び替え
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void FileListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new comparer for the clicked column is set on every click, and Sort applies it to
            // all rows at once.
            this.FileListView.ListViewItemSorter = new ListViewItemComparer(e.Column);
            this.FileListView.Sort();
        }

        /// <summary>
        /// リストビューのダブルクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void FileListView_DoubleClick(object sender, System.EventArgs e)
        {
            // A non-empty cplPath later marks that the item is a control panel file opened from
            // the system directory.
            string cplPath = string.Empty;

            // A path that is not rooted is treated as a virtual folder. Only a control panel
            // .cpl item may be opened from there; anything else returns at this point.
            if (this.FolderPath == string.Empty || !Path.IsPathRooted(this.FolderPath))
            {
                // IndexOf(".cpl") > 0 needs ".cpl" after the first character; in a virtual folder
                // any other item makes the handler return without opening anything.
                if (this.bFixedControllPanelPath && this.FileListView.FocusedItem.Text.IndexOf(".cpl") > 0)
                {
                    cplPath = Environment.SystemDirectory;

                    if (Environment.Is64BitOperatingSystem)
                    {
                        // On a 64-bit system the system directory text is switched to SysWOW64;
                        // Replace is case-sensitive, so only an exact "system32" is changed.
                        cplPath = cplPath.Replace("system32", "SysWOW64");
                    }

                    if (string.IsNullOrEmpty(cplPath))
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            string fName = "";

            // The same separator rule as in fileView keeps a root such as "C:\" from getting a
            // doubled backslash.
            if (this.FolderPath.EndsWith("\\"))
            {
                fName = this.FolderPath + this.FileListView.FocusedItem.Text;
            }
            else
            {
                fName = this.FolderPath + "\\" + this.FileListView.FocusedItem.Text;
            }

            // For a control panel file the path built from FolderPath is replaced by the
            // system-directory path.
            if (cplPath != string.Empty)
            {
                fName = cplPath + "\\" + this.FileListView.FocusedItem.Text;
            }

            if (fName != "")
            {
                // A .cpl item is handed to Process.Start by its item text alone.
                if (this.FileListView.FocusedItem.Text.EndsWith(".cpl"))
                {
                    Process.Start(this.FileListView.FocusedItem.Text);
                    return;
                }
                // Library files (.dll, .ocx) end the method without being started.
                if (this.FileListView.FocusedItem.Text.EndsWith(".dll") || this.FileListView.FocusedItem.Text.EndsWith(".ocx"))
                {
                    // 何もしないで終了
                    return;
                }

                // On Windows, shell execute opens fName with the application associated with its
                // extension.
                ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = fName;
                // Mono のシェル実行は関連付けのアプリを開かないので、Unix では xdg-open に渡す
                if (Path.DirectorySeparatorChar == '/')
                {
                    // On Unix the path goes to xdg-open in quotes with backslashes turned into
                    // slashes, e.g. "/home/u\a b.txt" becomes "/home/u/a b.txt" inside the quotes.
                    info.FileName = "xdg-open";
                    info.Arguments = "\"" + fName.Replace('\\', '/') + "\"";
                }
                info.UseShellExecute = true;

                try
                {
                    // A start failure is shown to the user and the handler ends.
                    Process.Start(info);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
        }

        #endregion

        // 
        // 表示メニューイベントハンドラ
        //

        #region 表示メニューイベントハンドラ

        /// <summary>
        /// 更新メニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuUpdate_Click(object sender, System.EventArgs e)
        {
            // An empty list is not refreshed, so this menu does nothing while no rows are shown.
            if (this.FileListView.Items.Count == 0)
            {
                return;
            }

            // UpdateListView decides from the header text whether to relist a special folder or
            // FolderPath.
            this.UpdateListView();
        }

        #endregion

        /// <summary>
        /// 削除メニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuDelete_Click(object sender, System.EventArgs e)
        {
            // 特別フォルダー表示のときには何もせず終了
            if (this.bSpecialFolderMode)
            {
                // Items in a special folder view do not map to files under FolderPath, so nothing
                // is deleted there.
                return;
            }

            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // One confirmation covers all selected items.
            if (MessageBox.Show("削除してもよろしいですか？", "", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            // The rows are not touched while files are deleted, so the selection and its indices
            // stay stable until fileView relists at the end.
            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                string fName = "";

                if (this.FolderPath.EndsWith("\\"))
                {
                    fName = this.FolderPath + this.FileListView.SelectedItems[i].Text;
                }
                else
                {
                    fName = this.FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                }

                // The status bar text names the file now shown in the preview; the joined path is
                // compared with fName to see whether the preview must release the file first.
                string imagePath = Path.Combine(this.FolderPath, this.statusBarPanel2.Text);

                // Selected items whose file no longer exists are skipped without a message.
                if (File.Exists(fName))
                {
                    // The stream, the metafile and the thumbnail image are closed and disposed
                    // before File.Delete, so none of these objects still refers to the file while
                    // it is deleted.
                    if (this.myMetafile != null && fName == imagePath)
                    {
                        if (this.imageStream != null)
                        {
                            this.imageStream.Close();
                            this.imageStream = null;
                        }

                        this.myMetafile.Dispose();
                        this.myMetafile = null;
                        // The property display receives null after the metafile was disposed.
                        this.SetImageProperty1(this.myMetafile);
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }

                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();
                        this.statusBarPanel2.Text = string.Empty;
                    }
                    
                    // The same release steps apply when the preview shows a bitmap instead of a
                    // metafile.
                    if (this.aViewBitmap != null && fName == imagePath)
                    {
                        if (this.imageStream != null)
                        {
                            this.imageStream.Close();
                            this.imageStream = null;
                        }

                        this.aViewBitmap.Dispose();
                        this.aViewBitmap = null;
                        this.SetImageProperty(this.aViewBitmap);
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }

                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();
                        this.statusBarPanel2.Text = string.Empty;
                    }
                                        
                    // A web preview of the file is replaced by a blank page, hidden, and the
                    // summary box is shown in its place.
                    if (this.bWebBrouser && this.bWebBrouserOn && fName == imagePath)
                    {
                        if (this.oDocument != null)
                        {
                            this.oDocument = null;
                        }

                        this.webBrowser1.Navigate("about:blank");
                        this.webBrowser1.Stop();
                        this.webBrowser1.Visible = false;
                        this.summaryBox.Visible = true;
                        this.ZipList.Visible = false;
                        this.bWebBrouserOn = false;
                        this.statusBarPanel2.Text = string.Empty;
                    }
                    
                    // A media preview is stopped and its URL cleared before deletion, and the
                    // thumbnail box is shown again.
                    if (this.bMediaPlayer && this.bMediaPlayerOn && fName == imagePath)
                    {
                        this.axWindowsMediaPlayer1.Ctlcontrols.stop();
                        this.axWindowsMediaPlayer1.close();
                        this.axWindowsMediaPlayer1.URL = "";
                        this.axWindowsMediaPlayer1.Visible = false;
                        this.thumbBox.Visible = true;
                        this.bMediaPlayerOn = false;
                        this.statusBarPanel2.Text = string.Empty;
                    }

                    try
                    {
                        // A delete failure is reported for that file alone and the loop goes on
                        // with the next selected item.
                        File.Delete(fName);
                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show(e1.Message);
                    }
                }
            }

            // Relisting the folder removes the deleted rows from the view.
            this.fileView(this.FolderPath);
        }

        #region 検索メニューイベントハンドラ

        /// <summary>
        /// ノード更新メニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuNodeUpdate_Click(object sender, System.EventArgs e)
        {
            TreeNode targetNode;
            TreeNode topNode;
            TreeNode rootNode;

            // 現在フォーカスのあるツリーノードの取得
            targetNode = FolderTreeView.ActiveTreeView.SelectedNode;
            // Without a selected node there is no path to reload, so the user is told and the
            // handler ends.
            if (targetNode == null)
            {
                MessageBox.Show("ノードが選択されていません。");
                return;
            }

            ShellItem item = (ShellItem)FolderTreeView.ActiveTreeView.SelectedNode.Tag;

            // ファイルパスの取得
            string fName = item.GetPath();
            string selectedFullPath = targetNode.FullPath;

            // トップにある整理した表示用ツリーを取得
            topNode = FolderTreeView.ActiveTreeView.TopNode;
            string topPath = ((ShellItem)topNode.Tag).GetPath(); // トップノードの補正
            // Nodes are found again by their FullPath text instead of being kept as objects
            // through the collapse and expand.
            string topFullPath = topNode.FullPath;

            // ほんとは現在メニュー選択したドライブのルートのみを取得する方が理想だが・・
            rootNode = FolderTreeView.ActiveTreeView.Nodes[0];

            // ちょっとでも読み込み速度を早くするために表示していないノードを隠してしまう
            rootNode.Collapse();
            // Collapsing and expanding the first root node drops the expanded branches below it
            // before the search.
            rootNode.Expand();

            // 再検索
            TreeNode returnNode = SerachFindNodeByFullpath(rootNode, selectedFullPath, string.Empty);
            // The selected node and the node that was at the top of the view are looked up
            // separately, one to restore the selection and one to restore the scroll position.
            TreeNode returnNode2 = SerachFindNodeByFullpath(rootNode, topFullPath, string.Empty);

            // 最初に表示していたノードをフォーカス位置に
            FolderTreeView.ActiveTreeView.SelectedNode = returnNode;

            // 最初に表示していたノードを表示する
            returnNode2.EnsureVisible();

            // ファイル表示を更新
            this.fileView(fName);
        }
        #endregion

        #region ツールメニューイベントハンドラ
        /// <summary>
        /// メディアプレイヤー表示メニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuMediaPlayer_Click(object sender, System.EventArgs e)
        {
            // The flag, the menu check mark and the player window are switched together, so they
            // always show the same state.
            if (this.menuMediaPlayer.Checked)
            {
                this.bMediaPlayer = false;
                this.menuMediaPlayer.Checked = false;
                this.ReversePlayerWindow(false);
            }
            else
            {
                this.bMediaPlayer = true;
                this.menuMediaPlayer.Checked = true;
                this.ReversePlayerWindow(true);
            }
        }

        /// <summary>
        /// イメージを拡大表示するメニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuEnlargeImage_Click(object sender, EventArgs e)
        {
            // The new flag is the opposite of the current check mark, and the check mark is then
            // set to match it.
            this.bImageEnlarge = !this.menuEnlargeImage.Checked;

            this.menuEnlargeImage.Checked = this.bImageEnlarge;

            // Only a displayed metafile or bitmap needs a repaint to show the new enlarge setting.
            if (this.myMetafile != null || this.aViewBitmap != null)
            {
                this.thumbBox.Invalidate();
            }
        }

        /// <summary>
        /// WEBブラウザ表示メニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuWebBrouser_Click(object sender, System.EventArgs e)
        {
            // The web browser flag, check mark and window are toggled together in the same way as
            // the media player.
            if (this.menuWebBrouser.Checked)
            {
                this.bWebBrouser = false;
                this.menuWebBrouser.Checked = false;
                this.ReverseWebWindow(false);
            }
            else
            {
                this.bWebBrouser = true;
                this.menuWebBrouser.Checked = true;
                this.ReverseWebWindow(true);
            }
        }

        /// <summary>
        /// プロパティメニュー押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuProperty_Click(object sender, System.EventArgs e)
        {
            // Without a selection there is nothing to show properties for.
            if (this.FileListView.SelectedItems.Count == 0)
            {
                return;
            }

            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                Process p = new Process();
                // Each selected item is joined to FolderPath with a backslash and opened with the
                // Properties verb through shell execute, one process start per item.
                p.StartInfo.FileName = this.FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                p.StartInfo.Verb = "Properties";
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Arguments = "";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
            }
        }

        #endregion

        //
        // リストビューのイベントハンドラ
        //

        private void FileListView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // && binds tighter than ||, so dropping is refused when FolderPath is empty, or when
            // the control panel path is fixed and the header names the control panel.
            if (this.FolderPath == string.Empty || this.bFixedControllPanelPath &&
                (this.FileHeadTextBox.Text.IndexOf("コントロール パネル") > 0 ||
                this.FileHeadTextBox.Text.IndexOf("Control Panel") > 0))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                // If bit 4 is set or no key is reported, the drop becomes a move; if the state is
                // exactly 1 or bit 8 is set, a copy. Any other state leaves Effect as it was.
                if ((e.KeyState & 4) > 0 || e.KeyState == 0)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.KeyState == 1 || (e.KeyState & 8) > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        private void FileListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // ドロップしたすべてのファイル・フォルダーを配列で取得する
                foreach (string fileName in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    // The source folder and file name are taken from each dropped path so the
                    // target can be built in the current folder.
                    string srcFolderPath = Path.GetDirectoryName(fileName);
                    string aFileName = Path.GetFileName(fileName);
                    string dstFolderPath = FolderPath.TrimEnd('\\');

                    // A dropped item that already lies in the current folder ends the whole
                    // handler, so the remaining items of that drop and the final refresh are
                    // skipped.
                    if (dstFolderPath == srcFolderPath.TrimEnd('\\'))
                    {
                        return;
                    }

                    // TrimEnd before adding the separator keeps "C:\" from turning into
                    // "C:\\name".
                    string targetPath = FolderPath.TrimEnd('\\') + "\\" + aFileName;

                    // An existing target is only replaced after the user agrees; answering No
                    // skips that file.
                    if (File.Exists(targetPath))
                    {
                        if (MessageBox.Show(
                            "既にファイルが存在します。オーバーライトしますか？", string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                // The existing target is overwritten by the copy, and a move
                                // deletes the source only after the copy succeeded, so a failure
                                // leaves the old file in place.
                                // The move-or-copy choice follows the effect DragEnter set, since
                                // the mouse button is already released at drop time.
                                if (e.Effect == DragDropEffects.Move)
                                {
                                    File.Copy(fileName, targetPath, true);
                                    File.Delete(fileName);
                                }
                                else if (e.Effect == DragDropEffects.Copy)
                                {
                                    File.Copy(fileName, targetPath, true);
                                }
                            }
                            catch (Exception e2)
                            {
                                MessageBox.Show(e2.Message);
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Without an existing target a move is a plain File.Move, and a copy
                            // still passes overwrite true.
                            if (e.Effect == DragDropEffects.Move)
                            {
                                File.Move(fileName, targetPath);
                            }
                            else if (e.Effect == DragDropEffects.Copy)
                            {
                                File.Copy(fileName, targetPath, true);
                            }
                        }
                        catch (Exception e2)
                        {
                            MessageBox.Show(e2.Message);
                        }
                    }
                }

                // The list is refreshed once after all dropped items were handled.
                this.UpdateListView();
            }
        }

        private void FileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Items in a virtual folder have no path to drag, so no drag starts.
            if (this.FolderPath == string.Empty)
            {
                return;
            }

            string[] arrFilePaths = new string[this.FileListView.SelectedItems.Count];

            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                // Each selected item becomes a full path joined with a backslash, in selection
                // order.
                arrFilePaths[i] = this.FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
            }

            DataObject data = new DataObject(DataFormats.FileDrop, arrFilePaths);
            DragDropEffects effect = DragDropEffects.Copy | DragDropEffects.Move;

            // Copy and move are both offered; the drop target decides which one happens.
            this.FileListView.DoDragDrop(data, effect);
        }

        private void summaryBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only text data is accepted; files dropped on the summary box are refused.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void summaryBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The dropped text is inserted at the caret: for "abcdef" with the caret at 2, the
            // text becomes "ab" + dropped text + "cdef".
            int position = this.summaryBox.SelectionStart;
            string textAfter = this.summaryBox.Text.Substring(position);

            this.summaryBox.Text = this.summaryBox.Text.Substring(0, position);
            this.summaryBox.Text = this.summaryBox.Text + e.Data.GetData(DataFormats.Text).ToString();
            this.summaryBox.Text = this.summaryBox.Text + textAfter;
        }

        private void menuReadOff_Click(object sender, EventArgs e)
        {
            // ファイルが選択されていない場合はエラー
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            string fName;
            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                // TrimEnd before the separator keeps a root folder from getting a doubled
                // backslash.
                fName = this.FolderPath.TrimEnd('\\') + "\\" + this.FileListView.SelectedItems[i].Text;

                FileInfo fileInfo = new FileInfo(fName);
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    try
                    {
                        // Clearing only the ReadOnly bit keeps every other attribute as it was; a
                        // failure is reported and the loop continues.
                        fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show(e1.Message);
                    }
                }
            }

            // The refresh shows the changed attribute columns.
            this.UpdateListView();
        }

        private void UpdateListView()
        {
            // IndexOf > 0 works because the header always starts with its fixed prefix, so a
            // folder name can never sit at index 0.
            if (this.FileHeadTextBox.Text.IndexOf("ごみ箱") > 0 
                || this.FileHeadTextBox.Text.IndexOf("ゴミ箱") > 0
                || this.FileHeadTextBox.Text.IndexOf("Recycle Bin") > 0)
            {
                this.fileViewOfSpecialFolder(ShellSpecialFolderConstants.ssfBITBUCKET);
            }
            else if (this.FileHeadTextBox.Text.IndexOf("コントロール パネル") > 0
                || this.FileHeadTextBox.Text.IndexOf("Control Panel") > 0)
            {
                this.fileViewOfSpecialFolder(ShellSpecialFolderConstants.ssfCONTROLS);
            }
            else
            {
                // Any other header means an ordinary folder, which is listed again from
                // FolderPath.
                this.fileView(this.FolderPath);
            }
        }

        //
        // ファイルメニューのポップアップイベントハンドラ
        //

        private void menuFile_Popup(object sender, System.EventArgs e)
        {
            // 削除メニューの制御
            if (this.FileListView.SelectedItems.Count == 0 || this.bSpecialFolderMode)
            {
                // Delete and read-only removal need a selection and a real folder listing.
                this.menuDelete.Enabled = false;
                this.menuReadOff.Enabled = false;
            }
            else
            {
                this.menuDelete.Enabled = true;
                this.menuReadOff.Enabled = true;
            }

            // 保存メニューの制御
            if (this.aTextFilePath != string.Empty && this.summaryBox.Visible &&
                this.aViewBitmap == null && this.myMetafile == null && !this.axWindowsMediaPlayer1.Visible)
            {
                // Save needs a known text file path, a visible summary box and no image or media
                // preview; Save As alone is offered for text with no path, unless FolderPath is
                // the computer name.
                this.menuSave.Enabled = true;
                this.menuSaveAs.Enabled = true;
            }
            else if (this.aTextFilePath == string.Empty && this.summaryBox.Visible &&
                this.aViewBitmap == null && this.myMetafile == null && this.FolderPath != SystemInformation.ComputerName)
            {
                this.menuSave.Enabled = false;
                this.menuSaveAs.Enabled = true;
            }
            else
            {
                this.menuSave.Enabled = false;
                this.menuSaveAs.Enabled = false;
            }

            // ごみ箱を空にするメニューの制御
            MyLib.Win32.SHQUERYRBINFO shQueryRBInfo = new SHQUERYRBINFO();

            // cbSize must hold the structure's size before the call, or the shell rejects the
            // request.
            shQueryRBInfo.cbSize =  Marshal.SizeOf(typeof(SHQUERYRBINFO));
            // A null root path asks about the recycle bins of all drives; a zero result means the
            // call succeeded.
            int result = MyLib.Win32.API.SHQueryRecycleBin(null, ref shQueryRBInfo);

            if (result == 0 && shQueryRBInfo.i64NumItems > 0)
            {
                // The empty-recycle-bin item is only enabled when the query succeeded and reported
                // at least one item.
                this.menuEmptyRecycleBin.Enabled = true;
            }
            else
            {
                this.menuEmptyRecycleBin.Enabled = false;
            }
        }

        //
        // 表示メニューのポップアップイベントハンドラ
        //

        private void menuView_Popup(object sender, System.EventArgs e)
        {
            // The update menu is enabled on every popup; menuUpdate_Click itself ignores an empty
            // list.
            this.menuUpdate.Enabled = true;
        }

        //
        // リストビューのコンテキストメニューのポップアップイベントハンドラ
        //

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            if (this.FileListView.SelectedItems.Count == 0 || this.bSpecialFolderMode)
            {
                // Without a selection, or in a special folder view, every file command in the
                // context menu is disabled.
                this.menuCOpen.Enabled = false;
                this.menuCCopy.Enabled = false;
                this.menuCMove.Enabled = false;
                this.menuTrash.Enabled = false;
                this.menuCDelete.Enabled = false;
                this.menuMakeZip.Enabled = false;
                this.menuUnZip.Enabled = false;
                this.menuSendMail.Enabled = false;
                this.menuMakeShortCut.Enabled = false;
                this.menuRename.Enabled = false;
                this.menuReadCut.Enabled = false;
                this.menuPathCopy.Enabled = false;
                this.menuSendTo.Enabled = false;
            }
            else
            {
                this.menuCOpen.Enabled = true;
                this.menuCCopy.Enabled = true;
                this.menuCMove.Enabled = true;
                this.menuTrash.Enabled = true;
                this.menuCDelete.Enabled = true;
                this.menuMakeZip.Enabled = true;
                // Unzip is offered when ".zip" appears anywhere in the focused item's name, for
                // example in "a.zip.txt" as well.
                if (this.FileListView.FocusedItem.Text.IndexOf(".zip") < 0)
                {
                    this.menuUnZip.Enabled = false;
                }
                else
                {
                    this.menuUnZip.Enabled = true;
                }

                this.menuSendMail.Enabled = true;
                this.menuMakeShortCut.Enabled = true;
                this.menuRename.Enabled = true;
                this.menuReadCut.Enabled = true;

                if (this.FolderPath == string.Empty)
                {
                    // Without a folder path there is no full path to copy or send, so both
                    // commands stay off and the handler returns.
                    this.menuPathCopy.Enabled = false;
                    this.menuSendTo.Enabled = false;
                    return;
                }

                this.menuPathCopy.Enabled = true;
                this.menuSendTo.Enabled = true;
            }
        }

        //
        // アプリケーションのコンテキストメニューイベントハンドラ
        //

        private void menuCOpen_Click(object sender, EventArgs e)
        {
            // ファイルが選択されていない場合はエラー
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // The path is joined with a backslash whatever FolderPath ends with.
            string fName = this.FolderPath + "\\" + this.FileListView.FocusedItem.Text;

            if (fName != "")
            {
                if (this.FileListView.FocusedItem.Text.EndsWith(".cpl"))
                {
                    // Here a .cpl item is started through rundll32 with the item name as the
                    // argument.
                    Process.Start("rundll32.exe", "shell32.dll,Control_RunDLL " + this.FileListView.FocusedItem.Text);
                    return;
                }

                if (this.FileListView.FocusedItem.Text.EndsWith(".dll") || this.FileListView.FocusedItem.Text.EndsWith(".ocx"))
                {
                    // 何もしないで終了
                    return;
                }

                ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = fName;
                // Mono のシェル実行は関連付けのアプリを開かないので、Unix では xdg-open に渡す
                if (Path.DirectorySeparatorChar == '/')
                {
                    info.FileName = "xdg-open";
                    info.Arguments = "\"" + fName.Replace('\\', '/') + "\"";
                }
                info.UseShellExecute = true;

                // There is no try block around this start, so a failure goes to the
                // ThreadException handler set up in Main.
                Process.Start(info);
            }
        }

        private void menuCCopy_Click(object sender, System.EventArgs e)
        {
            // 特別フォルダー表示のときには何もせず終了
            if (this.bSpecialFolderMode)
            {
                return;
            }

            // ファイルが選択されていない場合はエラー
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // フォルダーブラウザダイアログインスタンス生成
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // The user may create the target folder inside the dialog.
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.Description = "コピー先のフォルダーを指定してください。";

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                bool isSucceeded = true;

                for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
                {
                    string fName = "";

                    if (this.FolderPath.EndsWith("\\"))
                    {
                        fName = this.FolderPath + this.FileListView.SelectedItems[i].Text;
                    }
                    else
                    {
                        fName = this.FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                    }

                    // Each selected file gets its own shell copy operation, owned by this form's
                    // window.
                    MyLib.Win32.SHFILEOPSTRUCT fileOpStruct = new MyLib.Win32.SHFILEOPSTRUCT();

                    fileOpStruct.hwnd = this.Handle;
                    fileOpStruct.wFunc = MyLib.Win32.FOFunc.FO_COPY;
                    fileOpStruct.fFlags = MyLib.Win32.FOFlags.FOF_ALLOWUNDO;
                    // The shell reads pFrom and pTo as lists ending in two null characters, so
                    // each single path gets a double terminator.
                    fileOpStruct.pFrom = fName + "\0\0";
                    // The target includes the item name, so each file is copied under the same
                    // name into the chosen folder.
                    fileOpStruct.pTo = folderBrowserDialog.SelectedPath + "\\" + this.FileListView.SelectedItems[i].Text + "\0\0";
                    fileOpStruct.lpszProgressTitle = "コピー";

                    try
                    {
                        // A nonzero result counts as a failed copy; the loop still goes on with
                        // the other files.
                        if (MyLib.Win32.API.SHFileOperation(ref fileOpStruct) != 0)
                        {
                            isSucceeded = false;
                            MessageBox.Show("コピーできません。");
                        }
                    }
                    catch (Exception e1)
                    {
                        isSucceeded = false;
                        MessageBox.Show(e1.Message);
                    }
                }

                // One summary message follows all copies: success only when no file failed.
                if (isSucceeded)
                {
                    MessageBox.Show("コピーしました。");
                }
                else
                {
                    MessageBox.Show("コピーの一部にエラーがありました。");
                }
            }
        }
    }
}
