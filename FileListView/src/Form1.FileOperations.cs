/*
 * Runs file actions on the items selected in the list for the current folder: move, send to the
 * Recycle Bin, delete permanently, compress to ZIP, extract a ZIP, attach to mail, make a desktop
 * shortcut and rename. Each handler builds full paths by joining FolderPath with the item's text.
 * The move, trash, delete and rename handlers first release whatever preview (metafile, bitmap,
 * web browser or media player) is showing a file they are about to touch, then run the operation.
 * The move, trash and delete handlers also record in bRes whether any item failed, reload the list
 * through fileView, and show one summary message.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using AxWMPLib;
using ExplorerTreeView;
using MyLib;
using MyLib.Win32;

namespace FileListView
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Moves each selected plain file to a folder the user picks, using the shell so the move
        /// can be undone. Folders and files with the System attribute are skipped without a message
        /// because they fail the File.Exists and attribute check.
        /// </summary>
        private void menuCMove_Click(object sender, System.EventArgs e)
        {
            // 特殊フォルダーモードか問いあわせる
            if (bSpecialFolderMode)
            {
                // In special folder mode the handler returns without a message, before the
                // selection is even checked.
                return;
            }
            // 何も選択されていないならなら処理を抜ける
            else if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }
            
            // 移動先の指定
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            //「新しいフォルダを作成する」ボタンを表示する
            fbd.ShowNewFolderButton = true;

            //説明欄に表示する文字列を指定する
            fbd.Description = "移動先のフォルダーを指定してください。";

            // If the user cancels the folder dialog, nothing is moved and the list is not
            // reloaded.
            if(fbd.ShowDialog() == DialogResult.OK)
            {
                // Starts true and only ever turns false, so a single failed item is enough to
                // switch the closing message to the partial-error text.
                bool bRes = true;
                // This is the full path of the file the preview is showing, and it is fixed before
                // the loop. Clearing statusBarPanel2.Text inside the loop therefore does not
                // change which item counts as the shown one. Example: FolderPath "C:\work" and
                // status text "a.png" give "C:\work\a.png", the same string that shell_path gets
                // for item "a.png".
                string path = System.IO.Path.Combine(FolderPath, statusBarPanel2.Text);
                
                // SelectedItems is read afresh on every pass, and the list is not reloaded until
                // after the loop, so the selection stays the same while the files move.
                for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
                {
                    // The separator is added only when FolderPath lacks a trailing backslash. This
                    // keeps shell_path identical to the Path.Combine result in path, because the
                    // two are compared as exact strings.
                    string shell_path="";

                    // パスを求める
                    if (FolderPath.EndsWith("\\"))
                    {
                        shell_path = FolderPath + this.FileListView.SelectedItems[i].Text;
                    }
                    else
                    {
                        shell_path = FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                    }
                    // Exists is tested first in the condition below, so Attributes is read only
                    // for a file that is present.
                    System.IO.FileInfo fi = new System.IO.FileInfo(shell_path);

                    // 処理を中止する場合もあるので、先にチェックを行う
                    if (File.Exists(shell_path) && (fi.Attributes & System.IO.FileAttributes.System) == 0) // ファイルにシステムファイル属性が立っているものは除く
                    {
                        ////////////////////////////////////////////////////////////
                        // メタファイル
                        ////////////////////////////////////////////////////////////
                        if (myMetafile != null &&
                            shell_path == path)
                        {
                            // This runs only when the file being moved is the one the metafile
                            // preview has open. The stream and the image are both released so that
                            // nothing in the form still holds the file during the shell operation.
                            // The thumbnail and the status text are then cleared.
                            if (imageStream != null)
                            {
                                imageStream.Close();
                                imageStream = null;
                            }
                            myMetafile.Dispose();
                            this.myMetafile = null;
                            SetImageProperty1(this.myMetafile);

                            // ピクチャーボックス Imageプロパティ解放
                            if (this.thumbBox.Image != null)
                            {
                                this.thumbBox.Image.Dispose();
                            }
                            this.thumbBox.Image = null;
                            this.thumbBox.Invalidate();

                            // ステータスバーパス情報
                            statusBarPanel2.Text = "";
                        }
                        ////////////////////////////////////////////////////////////
                        // ビットマップ
                        ////////////////////////////////////////////////////////////
                        if (aViewBitmap != null &&
                            shell_path == path)
                        {
                            // The bitmap preview is released in the same way as the metafile one.
                            // Both checks run, so whichever preview is active for this path gets
                            // released.
                            if (imageStream != null)
                            {
                                imageStream.Close();
                                imageStream = null;
                            }
                            aViewBitmap.Dispose();
                            this.aViewBitmap = null;
                            SetImageProperty(this.aViewBitmap);

                            // ピクチャーボックス Imageプロパティ解放
                            if (this.thumbBox.Image != null)
                            {
                                this.thumbBox.Image.Dispose();
                            }
                            this.thumbBox.Image = null;
                            this.thumbBox.Invalidate();

                            // ステータスバーパス情報
                            statusBarPanel2.Text = "";
                        }
                        // bWebBrouser and bWebBrouserOn must both be set. Navigating to
                        // about:blank and then stopping unloads the shown document. After that,
                        // the summary box takes the browser's place and the flag records that the
                        // browser is no longer showing anything.
                        if (bWebBrouser && bWebBrouserOn)
                        {
                            if (shell_path == path)
                            {
                                if (oDocument != null)
                                {
                                    this.oDocument = null;
                                }
                                
                                // ブラウザのURLをClearするためのコード
                                this.webBrowser1.Navigate("about:blank");
                                this.webBrowser1.Stop();
                                this.webBrowser1.Visible = false;
                                this.summaryBox.Visible = true;
                                this.ZipList.Visible = false;
                                this.bWebBrouserOn = false;
                                this.statusBarPanel2.Text = "";
                            }
                        }
                        // Media Player
                        if (bMediaPlayer && bMediaPlayerOn == true)
                        {
                            // The player is stopped and closed and its URL is emptied, so it no
                            // longer refers to the file. Then the thumbnail box is shown in its
                            // place and bMediaPlayerOn is cleared.
                            if (shell_path == path)
                            {
                                // 停止
                                this.axWindowsMediaPlayer1.Ctlcontrols.stop();
                                // WMPプロパティ解放
                                this.axWindowsMediaPlayer1.close();
                                this.axWindowsMediaPlayer1.URL = "";
                                this.axWindowsMediaPlayer1.Visible = false;
                                this.thumbBox.Visible = true;

                                this.bMediaPlayerOn = false;

                                // ステータスバーパス情報
                                statusBarPanel2.Text = "";
                            }
                        }

                        // The shell operation is owned by this form's window handle, so any
                        // progress or confirmation dialog appears over the form.
                        SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
                        fileop.hwnd = this.Handle;
                        fileop.wFunc = FOFunc.FO_MOVE;  // 移動
                        fileop.fFlags = FOFlags.FOF_ALLOWUNDO;  // 元に戻す機能を有効にする
                        // The source is a list with one entry, ended by two null characters.
                        fileop.pFrom = shell_path + '\0' + '\0';
                        // The target is the chosen folder plus the item's own name, so the file
                        // keeps its name. Example: SelectedPath "D:\backup" and item "a.txt" give
                        // "D:\backup\a.txt".
                        fileop.pTo = fbd.SelectedPath + "\\" + this.FileListView.SelectedItems[i].Text + "\0" + "\0";
                        fileop.lpszProgressTitle = "移動";
                        try
                        {
                            // A nonzero return counts as failure for this item. A message is shown
                            // now, and the loop goes on with the next item.
                            if (API.SHFileOperation(ref fileop) != 0)
                            {
                                bRes = false;
                                MessageBox.Show("移動できません。");
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception is reported and counted as a failure like a nonzero
                            // return, and the remaining items are still processed.
                            bRes = false;
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                // 再表示
                fileView(FolderPath);
                
                // The list has already been reloaded at this point, whether or not every item
                // succeeded.
                if (bRes)
                {
                    MessageBox.Show("移動しました。");
                }
                else
                {
                    MessageBox.Show("移動の一部でエラーがありました。");
                }
            }
        }

        /// <summary>
        /// Sends each selected plain file through the shell delete operation with undo allowed, so
        /// the files go to the Recycle Bin instead of being erased. It follows the same steps as
        /// the move handler, except that no folder is chosen and no confirmation is asked here.
        /// </summary>
        private void menuTrash_Click(object sender, System.EventArgs e)
        {
            // 特殊フォルダーモードか問いあわせる
            if (bSpecialFolderMode)
            {
                return;
            }
            // 何も選択されていないならなら処理を抜ける
            else if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // Any failed item turns this false. Unlike the move handler, a nonzero shell return
            // adds no message of its own for that item.
            bool bRes = true;
            // This is fixed before the loop, just as in the move handler, so clearing the status
            // text while releasing a preview does not affect later comparisons.
            string path = System.IO.Path.Combine(FolderPath, statusBarPanel2.Text);

            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                // The path is built exactly as in the move handler so that it matches path for the
                // file being previewed.
                string shell_path="";

                // パスを求める
                if (FolderPath.EndsWith("\\"))
                {
                    shell_path = FolderPath + this.FileListView.SelectedItems[i].Text;
                }
                else
                {
                    shell_path = FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                }
                // As in the move handler, only files that exist and lack the System attribute pass
                // the check below. Folders are skipped.
                System.IO.FileInfo fi = new System.IO.FileInfo(shell_path);

                // 処理を中止する場合もあるので、先にチェックを行う
                if (File.Exists(shell_path) && (fi.Attributes & System.IO.FileAttributes.System) == 0) // ファイルにシステムファイル属性が立っているものは除く
                {
                    // メタファイル
                    if (myMetafile != null &&
                        shell_path == path)
                    {
                        // Releases the metafile preview and its stream when this item is the file
                        // on show, so that the file is not held open when it is deleted.
                        if (imageStream != null)
                        {
                            imageStream.Close();
                            imageStream = null;
                        }
                        myMetafile.Dispose();
                        this.myMetafile = null;
                        SetImageProperty1(this.myMetafile);

                        // ピクチャーボックス Imageプロパティ解放
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }
                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();

                        // ステータスバーパス情報
                        statusBarPanel2.Text = "";
                    }
                    // ビットマップ
                    if (aViewBitmap != null &&
                        shell_path == path)
                    {
                        // Releases the bitmap preview the same way when this item is the file on
                        // show.
                        if (imageStream != null)
                        {
                            imageStream.Close();
                            imageStream = null;
                        }
                        aViewBitmap.Dispose();
                        this.aViewBitmap = null;
                        SetImageProperty(this.aViewBitmap);

                        // ピクチャーボックス Imageプロパティ解放
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }
                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();

                        // ステータスバーパス情報
                        statusBarPanel2.Text = "";
                    }
                    // Unloads the web browser preview and puts the summary box back when the
                    // browser is showing this file.
                    if (bWebBrouser && bWebBrouserOn)
                    {
                        if (shell_path == path)
                        {
                            if (oDocument != null)
                            {
                                this.oDocument = null;
                            }
                            
                            // ブラウザのURLをClearするためのコード
                            this.webBrowser1.Navigate("about:blank");
                            this.webBrowser1.Stop();
                            this.webBrowser1.Visible = false;
                            this.summaryBox.Visible = true;
                            this.ZipList.Visible = false;
                            this.bWebBrouserOn = false;
                            this.statusBarPanel2.Text = "";
                        }
                    }
                    // Media Player
                    if (bMediaPlayer && bMediaPlayerOn == true)
                    {
                        // Stops and empties the media player and puts the thumbnail back when the
                        // player is showing this file.
                        if (shell_path == path)
                        {
                            // 停止
                            this.axWindowsMediaPlayer1.Ctlcontrols.stop();
                            // WMPプロパティ解放
                            this.axWindowsMediaPlayer1.close();
                            this.axWindowsMediaPlayer1.URL = "";
                            this.axWindowsMediaPlayer1.Visible = false;
                            this.thumbBox.Visible = true;

                            this.bMediaPlayerOn = false;

                            // ステータスバーパス情報
                            statusBarPanel2.Text = "";
                        }
                    }

                    SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
                    fileop.hwnd = this.Handle;
                    // A delete combined with the undo flag is what routes the file to the Recycle
                    // Bin.
                    fileop.wFunc = FOFunc.FO_DELETE;  // 削除
                    fileop.fFlags = FOFlags.FOF_ALLOWUNDO;  // 元に戻す機能を有効にする
                    fileop.pFrom = shell_path + '\0' + '\0';
                    // A delete needs no destination, so pTo is null.
                    fileop.pTo = null;
                    fileop.lpszProgressTitle = "ゴミ箱へ";
                    try
                    {
                        // Only the return value is checked here. The reason for a failure is not
                        // shown, only the final summary.
                        if (API.SHFileOperation(ref fileop) != 0)
                        {
                            bRes = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            // 再表示
            fileView(FolderPath);

            // This one message sums up the whole batch. It cannot tell the user which items
            // failed.
            if (bRes)
            {
                MessageBox.Show("ゴミ箱へ移動しました。");
            }
            else
            {
                MessageBox.Show("ゴミ箱へ移動できません。");
            }
        }

        /// <summary>
        /// Deletes each selected plain file permanently with File.Delete, after a Yes/No
        /// confirmation. No shell operation is used, so the deletion cannot be undone.
        /// </summary>
        private void menuCDelete_Click(object sender, System.EventArgs e)
        {
            // 特殊フォルダーモードか問いあわせる
            if (bSpecialFolderMode)
            {
                // Special folder mode ends the handler silently, before the confirmation is asked.
                return;
            }
            // 何も選択されていないならなら処理を抜ける
            else if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // 削除してよいか問いあわせる
            DialogResult msg = MessageBox.Show("削除してもよろしいですか？", "", MessageBoxButtons.YesNo);
                    
            // The box offers only Yes and No, so any answer other than No goes on to delete.
            if (msg == DialogResult.No)
            {
                return ;
            }

            bool bRes = true;
            // The previewed file's path is computed once, after the confirmation and before the
            // loop. It decides which item needs its preview released first.
            string path = System.IO.Path.Combine(FolderPath, statusBarPanel2.Text);

            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                string shell_path="";

                // パスを求める
                if (FolderPath.EndsWith("\\"))
                {
                    // The path is built so that it matches path exactly for the file being
                    // previewed.
                    shell_path = FolderPath + this.FileListView.SelectedItems[i].Text;
                }
                else
                {
                    shell_path = FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                }
                // Only items that exist as files and lack the System attribute reach the release
                // and delete steps below.
                System.IO.FileInfo fi = new System.IO.FileInfo(shell_path);

                // 処理を中止する場合もあるので、先にチェックを行う
                if (File.Exists(shell_path) && (fi.Attributes & System.IO.FileAttributes.System) == 0) // ファイルにシステムファイル属性が立っているものは除く
                {
                    ////////////////////////////////////////////////////////////
                    // メタファイル
                    ////////////////////////////////////////////////////////////
                    if (myMetafile != null &&
                        shell_path == path)
                    {
                        // The preview is released before File.Delete, so the form's own stream or
                        // image is not holding the file being deleted.
                        if (imageStream != null)
                        {
                            imageStream.Close();
                            imageStream = null;
                        }
                        myMetafile.Dispose();
                        this.myMetafile = null;
                        SetImageProperty1(this.myMetafile);

                        // ピクチャーボックス Imageプロパティ解放
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }
                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();

                        // ステータスバーパス情報
                        statusBarPanel2.Text = "";
                    }
                    ////////////////////////////////////////////////////////////
                    // ビットマップ
                    ////////////////////////////////////////////////////////////
                    if (aViewBitmap != null &&
                        shell_path == path)
                    {
                        if (imageStream != null)
                        {
                            imageStream.Close();
                            imageStream = null;
                        }
                        aViewBitmap.Dispose();
                        this.aViewBitmap = null;
                        SetImageProperty(this.aViewBitmap);

                        // ピクチャーボックス Imageプロパティ解放
                        if (this.thumbBox.Image != null)
                        {
                            this.thumbBox.Image.Dispose();
                        }
                        this.thumbBox.Image = null;
                        this.thumbBox.Invalidate();

                        // ステータスバーパス情報
                        statusBarPanel2.Text = "";
                    }
                    // Clears the browser preview for the file about to be deleted.
                    if (bWebBrouser && bWebBrouserOn)
                    {
                        if (shell_path == path)
                        {
                            // 停止
                            if (oDocument != null)
                            {
                                this.oDocument = null;
                            }
                            
                            // ブラウザのURLをClearするためのコード
                            this.webBrowser1.Navigate("about:blank");
                            this.webBrowser1.Stop();
                            this.webBrowser1.Visible = false;
                            this.summaryBox.Visible = true;
                            this.ZipList.Visible = false;
                            this.bWebBrouserOn = false;
                            this.statusBarPanel2.Text = "";
                        }
                    }
                    // Media Player
                    if (bMediaPlayer && bMediaPlayerOn == true)
                    {
                        // Clears the media player preview for the file about to be deleted.
                        if (shell_path == path)
                        {
                            // 停止
                            this.axWindowsMediaPlayer1.Ctlcontrols.stop();
                            // WMPプロパティ解放
                            this.axWindowsMediaPlayer1.close();
                            this.axWindowsMediaPlayer1.URL = "";
                            this.axWindowsMediaPlayer1.Visible = false;
                            this.thumbBox.Visible = true;

                            this.bMediaPlayerOn = false;

                            // ステータスバーパス情報
                            statusBarPanel2.Text = "";
                        }
                    }
                    
                    try
                    {
                        // Each failure is reported with its exception message straight away and
                        // marked in bRes, and the loop continues with the remaining items.
                        File.Delete(shell_path);
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            // The list is reloaded once, after every item has been tried.
            fileView(FolderPath);

            if (bRes)
            {
                MessageBox.Show("ファイルを削除しました。");
            }
            else
            {
                MessageBox.Show("ファイル削除の一部でエラーがありました。");
            }
        }

		/// <summary>
		/// Compresses every selected item into one ZIP in a folder the user picks. The archive is
		/// named after the focused item, whatever else is selected. Folders are included as well,
		/// because no File.Exists filter is applied here.
		/// </summary>
		private void menuMakeZip_Click(object sender, System.EventArgs e)
		{
            // Unlike the move, trash and delete handlers, this one does not check special folder
            // mode.
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }
            
            // ZIPファイルの保存先指定
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            //「新しいフォルダを作成する」ボタンを表示する
            fbd.ShowNewFolderButton = true;

			//説明欄に表示する文字列を指定する
            fbd.Description = "ZIPファイルの保存先のフォルダーを指定してください。";

            if(fbd.ShowDialog() == DialogResult.OK)
            {
                // The archive name is the chosen folder plus the focused item's text. Example:
                // "D:\out" with focused "report.txt" gives "D:\out\report.zip", after the
                // extension step below.
                string ZipName="";
				// フルパスでファイル名にする
				ZipName = fbd.SelectedPath + '\\' + this.FileListView.FocusedItem.Text;

                // 末尾の3文字の拡張子を取り除く
                int dotIndex = ZipName.LastIndexOf(".");
                // Only an extension of exactly three letters is removed. For example, "report.txt"
                // becomes "report.zip", but "photo.jpeg" becomes "photo.jpeg.zip". The check dotIndex >
                // 0 leaves a name that starts with a dot unchanged.
                if (dotIndex > 0 && dotIndex == ZipName.Length - 4)
                {
                    ZipName = ZipName.Substring(0, ZipName.Length - 4);
                }
                ZipName += ".zip";

                // Collects full paths, files and folders alike, in selection order. These are
                // passed to ZipUtil.Compress.
                ArrayList Dirs = new ArrayList();
                for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
                {
                    string shell_path="";

                    // パスを求める
                    if (FolderPath.EndsWith("\\"))
                    {
                        shell_path = FolderPath + this.FileListView.SelectedItems[i].Text;
                    }
                    else
                    {
                        shell_path = FolderPath + "\\" + this.FileListView.SelectedItems[i].Text;
                    }
                    Dirs.Add(shell_path);
                }

                // A wait cursor is shown for as long as the compression runs on the UI thread, and
                // it is put back after the result message.
                this.Cursor = Cursors.WaitCursor;
                // A return of 0 counts as success. Any other value gives the failure message.
                if ( ZipUtil.Compress(ZipName, Dirs, 9) == 0 )
                {
                    MessageBox.Show("圧縮を終了しました。");
                }
                else
                {
                    MessageBox.Show("圧縮が成功しませんでした。");
                }
                this.Cursor = Cursors.Default;
                
                // The list is reloaded only if the ZIP was written into the folder on show. Both
                // forms of the path are compared, with and without a trailing backslash. Example:
                // FolderPath "C:\work\" matches SelectedPath "C:\work".
                if (this.FolderPath == fbd.SelectedPath ||
                    this.FolderPath == fbd.SelectedPath + "\\")
                {
                    // 再表示
                    fileView(FolderPath);
                }
            }
		}

		/// <summary>
		/// Extracts the focused ZIP file into a folder the user picks.
		/// </summary>
		private void menuUnZip_Click(object sender, System.EventArgs e)
		{
            // Two checks run before the dialog. Something must be selected, and the focused item's
            // name must contain ".zip" somewhere in it. That search is case-sensitive, so a name
            // in capitals such as "A.ZIP" is turned away.
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

            // zipファイルか問いあわせる
            else if (this.FileListView.FocusedItem.Text.IndexOf(".zip") < 0)
            {
                MessageBox.Show("選択されているファイルはzipファイルではありません。");
                return;
            }
            
            // ZIPファイルの展開先指定
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            //「新しいフォルダを作成する」ボタンを表示する
            fbd.ShowNewFolderButton = true;

			//説明欄に表示する文字列を指定する
            fbd.Description = "ZIPファイルの解凍先のフォルダーを指定してください。";

            if(fbd.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is used as it is, and no subfolder named after the archive is
                // added.
                string DirName = fbd.SelectedPath;

                // The archive's full path is built from FolderPath and the focused item, with a
                // separator only when one is missing.
                string ZipName="";
                // フルパスでファイル名にする
                if (FolderPath.EndsWith("\\"))
                {
                    ZipName = FolderPath + this.FileListView.FocusedItem.Text;
                }
                else
                {
                    ZipName = FolderPath + "\\" + this.FileListView.FocusedItem.Text;
                }
                try
                {
                    // Any exception from extraction is shown as its message text. No success
                    // message is shown.
                    ZipUtil.Decompress(DirName, ZipName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
		}

        /// <summary>
		/// メールの送信
		/// </summary>
		private void menuSendMail_Click(object sender, System.EventArgs e)
		{
			// 何も選択されていないならなら処理を抜ける
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }

			// The folder is given a trailing backslash once here, so each item name can simply be
			// appended to it.
			string current_path;
            if (FolderPath.EndsWith("\\"))
            {
                current_path = FolderPath;
            }
            else
            {
                current_path = FolderPath + "\\";
            }

            // The Mail dialog receives the attachments through its attach field before it is
            // shown.
            Mail dlg = new Mail();
            // Every selected item is attached, folders included, since no existence check is made.
            for (int i = 0; i < this.FileListView.SelectedItems.Count; i++)
            {
                // 複数指定対応
                if (i == 0)
                {
                    dlg.attach = current_path + this.FileListView.SelectedItems[i].Text;
                }
                else
                {
                    // Later paths are added with commas between them. Example: items "a.txt" and
                    // "b.txt" in "C:\w" give "C:\w\a.txt,C:\w\b.txt".
                    dlg.attach = dlg.attach + "," + current_path + this.FileListView.SelectedItems[i].Text;
                }
            }
			// The dialog is shown modally, and its result is not used.
			dlg.ShowDialog();
		}

		/// <summary>
		/// ショートカットの作成
		/// </summary>
		private void menuMakeShortCut_Click(object sender, System.EventArgs e)
		{	
			// 何も選択されていないならなら処理を抜ける
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }
            
            // The shortcut points at the focused item, even when more than one item is selected.
            string shell_path="";

            // パスを求める
            if (FolderPath.EndsWith("\\"))
            {
                shell_path = FolderPath + this.FileListView.FocusedItem.Text;
            }
            else
            {
                shell_path = FolderPath + "\\" + this.FileListView.FocusedItem.Text;
            }

			// デスクトップに作成
			string desktop_path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			
			// The link file goes in the user's Desktop directory. Its name is the item's text plus
			// a fixed suffix and the .lnk extension.
			string target = desktop_path + "\\" + this.FileListView.FocusedItem.Text + "へのショートカット.lnk";
			// The shortcut is created through the Windows Script Host COM object. Nothing is
			// written to disk until Save is called.
			IWshRuntimeLibrary.WshShell wshShell = new IWshRuntimeLibrary.WshShellClass();
			IWshRuntimeLibrary.WshShortcut linkObj = (IWshRuntimeLibrary.WshShortcut)wshShell.CreateShortcut(target);
			linkObj.TargetPath = shell_path;
			linkObj.WindowStyle = 1;
			// Every shortcut made here gets the same hot key.
			linkObj.Hotkey = "CTRL+SHIFT+F";
			// The icon is taken from the target file itself, at icon index 0, in the "path, index"
			// form.
			linkObj.IconLocation = shell_path + ", 0";
			linkObj.Description = this.FileListView.FocusedItem.Text + "へのショートカット";
			// The working directory is the desktop, not the folder that holds the target.
			linkObj.WorkingDirectory = desktop_path;
			// The .lnk file is written here. Any exception from Save or from creating the COM
			// object is not caught in this method.
			linkObj.Save();
			
			MessageBox.Show("ショートカットを作成しました。");
		}

		/// <summary>
		/// Renames the focused item through the shell with undo allowed, using the name the Rename
		/// dialog returns. Folders as well as files can be renamed, because there is no File.Exists
		/// check.
		/// </summary>
		private void menuRename_Click(object sender, System.EventArgs e)
		{
			// 何も選択されていないならなら処理を抜ける
            if (this.FileListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("ファイルが選択されていません。");
                return;
            }
            
            // currentName fills the dialog with the present name. The result is read back from
            // changedName after OK.
            Rename dlg = new Rename();
            dlg.currentName = this.FileListView.FocusedItem.Text;
            // The previewed file's path is taken before the dialog opens, so that it reflects the
            // status text from before any release step runs.
            string path = System.IO.Path.Combine(FolderPath, statusBarPanel2.Text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The old and new paths share the same folder, so the rename never moves the item
                // elsewhere.
                string shell_old_path="";
                string shell_new_path="";

                // パスを求める
                if (FolderPath.EndsWith("\\"))
                {
                    shell_old_path = FolderPath + this.FileListView.FocusedItem.Text;
                    shell_new_path = FolderPath + dlg.changedName;
                }
                else
                {
                    shell_old_path = FolderPath + "\\" + this.FileListView.FocusedItem.Text;
                    shell_new_path = FolderPath + "\\" + dlg.changedName;
                }
                
                ////////////////////////////////////////////////////////////
                // メタファイル
                ////////////////////////////////////////////////////////////
                if (myMetafile != null &&
                    shell_old_path == path)
                {
                    if (imageStream != null)
                    {
                        imageStream.Close();
                        imageStream = null;
                    }
                    myMetafile.Dispose();
                    this.myMetafile = null;
                    SetImageProperty1(this.myMetafile);

                    // ピクチャーボックス Imageプロパティ解放
                    if (this.thumbBox.Image != null)
                    {
                        this.thumbBox.Image.Dispose();
                    }
                    this.thumbBox.Image = null;
                    this.thumbBox.Invalidate();

                    // ステータスバーパス情報
                    statusBarPanel2.Text = "";
                }
                ////////////////////////////////////////////////////////////
                // ビットマップ
                ////////////////////////////////////////////////////////////
                if (aViewBitmap != null &&
                    shell_old_path == path)
                {
                    if (imageStream != null)
                    {
                        imageStream.Close();
                        imageStream = null;
                    }
                    aViewBitmap.Dispose();
                    this.aViewBitmap = null;
                    SetImageProperty(this.aViewBitmap);

                    // ピクチャーボックス Imageプロパティ解放
                    if (this.thumbBox.Image != null)
                    {
                        this.thumbBox.Image.Dispose();
                    }
                    this.thumbBox.Image = null;
                    this.thumbBox.Invalidate();

                    // ステータスバーパス情報
                    statusBarPanel2.Text = "";
                }
                // Unloads the web browser preview when it is showing the item being renamed.
                if (bWebBrouser && bWebBrouserOn)
                {
                    if (shell_old_path == path)
                    {
                        if (oDocument != null)
                        {
                            this.oDocument = null;
                        }
                        
                        // ブラウザのURLをClearするためのコード
                        this.webBrowser1.Navigate("about:blank");
                        this.webBrowser1.Stop();
                        this.webBrowser1.Visible = false;
                        this.summaryBox.Visible = true;
                        this.ZipList.Visible = false;
                        this.bWebBrouserOn = false;
                        this.statusBarPanel2.Text = "";
                    }
                }
                // Media Player
                if (bMediaPlayer && bMediaPlayerOn == true)
                {
                    // Stops and clears the media player when it is showing the item being renamed.
                    if (shell_old_path == path)
                    {
                        // 停止
                        this.axWindowsMediaPlayer1.Ctlcontrols.stop();
                        // WMPプロパティ解放
                        this.axWindowsMediaPlayer1.close();
                        this.axWindowsMediaPlayer1.URL = "";
                        this.axWindowsMediaPlayer1.Visible = false;
                        this.thumbBox.Visible = true;

                        this.bMediaPlayerOn = false;

                        // ステータスバーパス情報
                        statusBarPanel2.Text = "";
                    }
                }
                
                // The structure is filled as for the move, with a rename as the operation.
                SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
                fileop.hwnd = this.Handle;
                fileop.wFunc = FOFunc.FO_RENAME;  // 変更
                fileop.fFlags = FOFlags.FOF_ALLOWUNDO;  // 元に戻す機能を有効にする
                // Both paths need the double null that ends the shell's path list.
                fileop.pFrom = shell_old_path + '\0' + '\0';
                fileop.pTo = shell_new_path + '\0' + '\0';
                fileop.lpszProgressTitle = "名前の変更";
                try
                {
                    // Only a return of 0 reloads the list and shows the success message. A nonzero
                    // return shows nothing, and the list stays as it was.
                    if (API.SHFileOperation(ref fileop) == 0)
                    {
                        // 再表示
                        fileView(FolderPath);

                        MessageBox.Show("名前を変更しました。");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the shell call are reported as their message text.
                    MessageBox.Show(ex.Message);
                }
            }
		}
	}
}
