/*
 * Drives the main form's folder, view and image menus, the drag of the previewed image, the
 * closing of the form and the watching of the shown folder. Many handlers build the selected
 * file's path from FolderPath and the list's focused or selected item. The image handlers act only
 * while aViewBitmap or myMetafile is loaded. Menu check marks hold the state: handlers toggle
 * them, and Form1_FormClosing saves them with the window and panel geometry to the application
 * settings. The tree helpers find nodes by tree path or by ShellItem path, so the folder delete
 * can select the parent again. MailServer is a small dialog that stores one text value in the
 * current user's registry.
 */
using	System;
using	System.ComponentModel;
using	System.Drawing;
using	System.Drawing.Imaging;
using	System.Diagnostics;
using	System.IO;
using	System.Windows.Forms;
using	Microsoft.Win32;
using	MyLib;
using	Win32 = MyLib.Win32;
using	megaBYTE;
using	System.Runtime.InteropServices;
using	System.Text;
using	Shell32;
using	System.Security.Principal;
using	KanjiEncoding;

namespace FileListView {
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form {
		private static string selectedSaveFile = "";

		/// <summary>
		///サムネイルリストボックスのドラッグイベント
		/// </summary>
		private void thumbBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// A right press returns at once, so only the other buttons start a drag.
			if(e.Button == MouseButtons.Right) {
				return;
			}
			// A drag needs a loaded preview and a selected item. The image put into the data is
			// read again from the file on disk, not taken from the preview.
			if((myMetafile != null) || (aViewBitmap != null)) {
				String file;
				if(this.FileListView.SelectedItems.Count == 0) {
					return;
				}
				// A backslash is added only when FolderPath lacks one: "C:\" + "a.png" gives
				// "C:\a.png", and "C:\pics" gives "C:\pics\a.png".
				if(FolderPath.EndsWith(@"\")) {
					file = FolderPath + this.FileListView.FocusedItem.Text;
				}
				else {
					file = FolderPath + @"\" + this.FileListView.FocusedItem.Text;
				}
				// A file removed since the list was filled ends the handler without a drag.
				if((file == string.Empty) || !File.Exists(file)) {
					return;
				}
                // When checked, the data carries both a file-drop list and the bitmap, and only
                // copying is offered. Otherwise it carries only the bitmap. The loaded image is
                // released once the drag ends.
                if (menuImageBitmapDrag.Checked == true)
                {
                    string[] fiels = new string[] { file };
                    System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject(DataFormats.FileDrop, fiels);
                    using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.GetFullPath(fiels[0])))
                    {
                        data.SetData(DataFormats.Bitmap, image);
                        this.thumbBox.DoDragDrop(data, DragDropEffects.Copy);
                    }
                }
                else
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.GetFullPath(file)))
                    {
                        System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject(DataFormats.Bitmap, image);
                        this.thumbBox.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                    }
                }
			}
		}

		/// <summary>
		/// DataObject をイメージ型のデータとして指定
		/// </summary>
		private void menuImageBitmapDrag_Click(object sender, System.EventArgs e) {
			// Checked and RadioCheck flip together. Checked is read by thumbBox_MouseDown and
			// saved as ImageDragInBitmap on close.
			menuImageBitmapDrag.Checked	= !menuImageBitmapDrag.Checked;
			menuImageBitmapDrag.RadioCheck = !menuImageBitmapDrag.RadioCheck;
		}

		/// <summary>
		/// Guesses a text file's encoding from its first 8192 bytes with KanjiEncode and maps the
		/// codec name it reports to a .NET Encoding. A null, empty or missing path, US-ASCII and
		/// any unmatched name all give Encoding.Default.
		/// </summary>
		private System.Text.Encoding	GetFileEncoding( string InputFilePath ) {
			if(string.IsNullOrEmpty(InputFilePath))
				return System.Text.Encoding.Default;

			if(!File.Exists(InputFilePath))
				return System.Text.Encoding.Default;

			FileStream fileStream = System.IO.File.Open(InputFilePath, FileMode.Open, FileAccess.Read,FileShare.Read);

			byte[] buff = new byte[8192];
			// One Read fills at most 8192 bytes. For a shorter file the rest of buff stays zero
			// and is passed to the detector as well.
			fileStream.Read(buff, 0, 8192);
			fileStream.Close();

			KanjiEncoding.KanjiEncode kenc = new KanjiEncoding.KanjiEncode();
			kenc.SetByteArray(ref buff);
			string encoding = kenc.Codec;
			
			// The string switch matches exact case, so "UTF-8" would fall to the default branch.
			switch (encoding) {
				case "utf-8":
					return System.Text.Encoding.UTF8;
				case "shift_jis":
					return System.Text.Encoding.GetEncoding( "Shift_JIS" );
				case "utf-16LE":
					return System.Text.Encoding.Unicode;
				case "utf-16BE":
					return System.Text.Encoding.BigEndianUnicode;
				case "euc-jp":
					return System.Text.Encoding.GetEncoding("EUC-JP");
				case "iso-2022-jp":
					return System.Text.Encoding.GetEncoding("iso-2022-jp");
				case "US-ASCII":
				default:
					return System.Text.Encoding.Default;
			}
		}

		/// <summary>
		/// フォームを閉じるイベント
		/// </summary>
		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// The watcher is disposed first, so no delete event refreshes the list while the form
			// closes.
			if(watcher != null) {
				watcher.Dispose();
				watcher = null;
			}
			//
			if(aViewBitmap != null) {
				aViewBitmap.Dispose();
				aViewBitmap = null;
			}
			if(myMetafile != null) {
				myMetafile.Dispose();
				myMetafile	= null;
			}
			//
			Properties.Settings.Default.SaveSettingValue = menuSaveSettingValue.Checked;
			// Geometry is stored only when the window is not minimized, since a minimized window's
			// Bounds are not where it should reopen. Each pair is saved as text, such as "120,80"
			// for a location or "800,600" for a size.
			if(this.WindowState != FormWindowState.Minimized) {
				Properties.Settings.Default.WindowLocation	= this.Bounds.Location.X.ToString() + "," + this.Bounds.Location.Y.ToString();
				Properties.Settings.Default.WindowSize		= this.Bounds.Size.Width.ToString() + "," + this.Bounds.Size.Height.ToString();
				//
				Properties.Settings.Default.MainPanelLocation		= MainPanel.Location.X.ToString() + "," + MainPanel.Location.Y.ToString();
				Properties.Settings.Default.MainPanelSize			= MainPanel.Size.Width.ToString() + "," + MainPanel.Size.Height.ToString();
				Properties.Settings.Default.FolderTreeViewLocation	= FolderTreeView.Location.X.ToString() + "," + FolderTreeView.Location.Y.ToString();
				Properties.Settings.Default.FolderTreeViewSize		= FolderTreeView.Size.Width.ToString() + "," + FolderTreeView.Size.Height.ToString();
				Properties.Settings.Default.Panel2Location			= panel2.Location.X.ToString() + "," + panel2.Location.Y.ToString();
				Properties.Settings.Default.Panel2Size				= panel2.Size.Width.ToString() + "," + panel2.Size.Height.ToString();
				Properties.Settings.Default.Panel1Location			= panel1.Location.X.ToString() + "," + panel1.Location.Y.ToString();
				Properties.Settings.Default.Panel1Size				= panel1.Size.Width.ToString() + "," + panel1.Size.Height.ToString();
			}
			Properties.Settings.Default.UseMediaPlayer			= menuMediaPlayer.Checked;
			Properties.Settings.Default.DisplayDocumentContent	= menuDontDispDocument.Checked;
			Properties.Settings.Default.UseWebBrowser			= menuWebBrouser.Checked;
			Properties.Settings.Default.UseAdobeAcrobatReader	= menuAcroReader.Checked;
			Properties.Settings.Default.ImageEnlarge			= menuEnlargeImage.Checked;
			Properties.Settings.Default.ImageDragInBitmap		= menuImageBitmapDrag.Checked;
			Properties.Settings.Default.ControlPanelAsSystem32	= menuItemFixedControlPanel.Checked;
			// Stores the Index of the checked interpolation item, the same index menuItpLow_Click
			// maps to a mode. If no item is checked, the saved value is left as it was.
			foreach(MenuItem mi in menuInterporation.MenuItems) {
				if(mi.Checked) Properties.Settings.Default.ImageInterpolation = mi.Index;
			}
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Acrobat Readerで表示するかのイベント
		/// </summary>
		private void menuAcroReader_Click(object sender, System.EventArgs e) {
			// Saved as UseAdobeAcrobatReader on close. menuDontDispDocument_Click can disable this
			// item.
			menuAcroReader.Checked		= !menuAcroReader.Checked;
			menuAcroReader.RadioCheck	= !menuAcroReader.RadioCheck;
		}

		/// <summary>
		///だめメニュー用の処理
		/// </summary>
		private void menueImageEdit_Popup(object sender, System.EventArgs e) {
			// Each time the menu opens, the rotation items are disabled while a metafile is loaded
			// and enabled otherwise.
			if(myMetafile != null) {
				MenuRotate90.Enabled		= false;
				MenuRotateLeft90.Enabled	= false;
				MenuRotate180.Enabled		= false;
				return;
			}
			MenuRotate90.Enabled		= true;
			MenuRotateLeft90.Enabled	= true;
			MenuRotate180.Enabled		= true;
		}

		/// <summary>
		///作る
		/// </summary>
		private void menuMakeFolder_Click(object sender, System.EventArgs e) {
			// Does nothing until a folder is shown. The new folder is made directly under
			// FolderPath, with the name from GetFolderName.
			if(FolderPath != "") {
				GetFolderName	gfn = new GetFolderName();
				if(gfn.ShowDialog() == DialogResult.OK) {
					string s = gfn.sFolderName;
					string sPath = FolderPath + @"\" + s;
					// An empty name and an existing folder are both rejected before
					// CreateDirectory, so it is reached only for a new path.
					if(s == "") {
						MessageBox.Show("フォルダー名が指定されていません。");
						return;
					}
					if(Directory.Exists(sPath)) {
						MessageBox.Show("フォルダー" + s + @"は、既に存在します。");
						return;
					}
					try {
						Directory.CreateDirectory(sPath);
					} catch(Exception except) {
						MessageBox.Show(except.Message);
						return;
					}
					// Refreshes the tree through the update menu item, so the new folder appears.
					menuNodeUpdate.PerformClick();
				}
			}
		}
		/// <summary>
		/// TreeViewのパス検索
		/// </summary>
		private TreeNode SerachFindNodeByFullpath(TreeNode oNode, string fullPath, string oVal = "")
		{
			// Walks down from oNode one path segment at a time. For "Desktop\PC\C:" it looks for
			// "Desktop", then "Desktop\PC", then "Desktop\PC\C:", each time among the last match
			// and its direct children. Matched nodes other than the last are expanded before the
			// next level is searched. If any level has no match, oNode itself is returned, not the
			// deepest node found so far.
			TreeNode	retNode = oNode;
			StringBuilder	sb = new StringBuilder();
			TreeNode node = oNode;
			var pathAry = fullPath.Split(new Char[] { '\\' });
			for (int index = 0; index < pathAry.Length; index++) {
				if (index != 0) { sb.Append("\\"); }
				sb.Append(pathAry[index]);
				TreeNode n = FindNodeByFullpath(node, sb.ToString());
				if (n == null) {
					return oNode;
				}
				if (index < pathAry.Length - 1) {
					if (n.IsExpanded == false) {
						n.Expand();
					}
				}
				retNode = n;
				node = n;
			}
			return	retNode;
		}

		/// <summary>
		/// TreeViewの検索
		/// </summary>
		private TreeNode FindNodeByFullpath(TreeNode oNode, string fullpath)
		{
			// Checks only oNode and its direct children, comparing TreeNode.FullPath with exact
			// case. Deeper nodes are not searched, and null means no match.
			if (oNode.FullPath == fullpath)
			{
				return oNode;
			}

			foreach (TreeNode n in oNode.Nodes)
			{
				if (n.FullPath == fullpath)
				{
					return n;
				}
			}
			return null;
		}


		/// <summary>
		/// TreeViewの検索
		/// </summary>
		private TreeNode FindNodeByTag(TreeNode oNode, string oVal) {
			// Searches depth-first by the path of each node's ShellItem tag. oNode's own Tag must
			// hold a ShellItem, and children with a null Tag are skipped along with their
			// subtrees. Null is returned for a null oNode or when nothing matches.
			TreeNode	retNode = null;
			TreeNode	findNode = null;
			if(oNode == null) {
				return retNode;
			}
			string	path = string.Empty;
			path = ((ExplorerTreeView.ShellItem)oNode.Tag).GetPath();
			if(path.Equals(oVal)) {
				return oNode;
			}
			foreach(TreeNode node in oNode.Nodes) {
				if(node.Tag == null) {
					continue;
				}
				path = ((ExplorerTreeView.ShellItem)node.Tag).GetPath();
				if(path.Equals(oVal)) {
					retNode = node;
					break;
				} else {
					findNode = FindNodeByTag(node, oVal);
					if(findNode != null) {
						retNode = findNode;
						break;
					}
				}
			}
			return retNode;
		}

		/// <summary>
		/// 削除
		/// </summary>
		private void menuDeleteFolder_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = this.FolderTreeView.ActiveTreeView.SelectedNode;
			// The parent becomes the node shown after the delete. A node with no parent passes the
			// check below only if it has one, so the root is never deleted here.
			TreeNode nextNode = selectedNode.Parent;
			//次のノードが表示になる
			string nextNodePath = (nextNode != null) ? ((ExplorerTreeView.ShellItem)nextNode.Tag).GetPath() : "";
			// Appending ".txt" lets GetDirectoryName drop the last tree segment. FullPath
			// "Desktop\Docs\Old" becomes "Desktop\Docs\Old.txt", and GetDirectoryName yields the
			// parent's tree path "Desktop\Docs".
			string nextNodeFullPath = System.IO.Path.GetDirectoryName(selectedNode.FullPath + ".txt").Replace('/', '\\');
			if(FolderPath != "" && nextNode != null) {
				if(MessageBox.Show("このフォルダーにあるフォルダーとファイルを全て削除しますが、よろしいですか？"
						, "", MessageBoxButtons.YesNo) == DialogResult.No) {
					return;
				}
				// If anything cannot be deleted, the tree is refreshed and the handler stops. The
				// node is removed from the tree only after a full delete.
				if(DeleteFolder(FolderPath) == false) {
					MessageBox.Show( "削除できないフォルダー、ファイルがありましたので、処理を中断します。" );
					menuNodeUpdate.PerformClick();
					return;
				}
				//
				selectedNode.Remove();
				// The root is collapsed and re-expanded, and the parent is found again by its tree
				// path. When that lookup fails, the root itself is selected and scrolled to the
				// top.
				FolderTreeView.ActiveTreeView.Nodes[0].Collapse();
				FolderTreeView.ActiveTreeView.Nodes[0].Expand();
				TreeNode foundNode = SerachFindNodeByFullpath(FolderTreeView.ActiveTreeView.Nodes[0], nextNodeFullPath, "");
				this.FolderTreeView.ActiveTreeView.SelectedNode = foundNode;
				this.FolderTreeView.ActiveTreeView.TopNode = foundNode;
				// The file list is filled from the parent's ShellItem path, not from its tree
				// path.
				fileView(nextNodePath);
			}
		}

		/// <summary>
		/// Webブラウザのイベント
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			bCompleted	= true;
		}

		/// <summary>
		/// Webブラウザのイベント
		/// </summary>
		private void webBrowser1_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
		{
		}

		/// <summary>
		/// Webブラウザのイベント
		/// </summary>
		private void webBrowser1_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
		}

		/// <summary>
		/// Webブラウザのイベント
		/// </summary>
		private void webBrowser1_FileDownload(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		///補間モード
		/// </summary>
		private void menuItpLow_Click(object sender, System.EventArgs e) {
			// Shared by all interpolation items: the clicked item's Index, 0 to 7, picks the mode,
			// so Index 6 gives Bicubic. An index outside 0 to 7 leaves intpo as it was but still
			// checks the item.
			MenuItem mi = (MenuItem)sender;
			ResetInterpolationMenu();
			switch(mi.Index) {
			case 0:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.Default;
				break;
			case 1:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.Low;
				break;
			case 2:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.High;
				break;
			case 3:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
				break;
			case 4:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.Bilinear;
				break;
			case 5:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
				break;
			case 6:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.Bicubic;
				break;
			case 7:
				this.intpo	= System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				break;
			}
			// All items were cleared first, so only the clicked one stays checked, and
			// Form1_FormClosing saves its Index.
			mi.Checked = true;
		}
		/// <summary>
		///初期化
		/// </summary>
		private void	ResetInterpolationMenu() {
			menuItpDefault.Checked		= false;
			menuItpLow.Checked			= false;
			menuItpHigh.Checked			= false;
			menuItpNearest.Checked		= false;
			menuItpBicubic.Checked		= false;
			menuItpHighBicubic.Checked	= false;
			menuItpLinear.Checked		= false;
			menuItpHighLinear.Checked	= false;
		}

		/// <summary>
		/// コントロールパスはsystem32フォルダだけで指定するかどうか
		/// </summary>
		private void menuItemFixedControlPanel_Click(object sender, System.EventArgs e) {
			// The flag and the check mark take the same toggled value in one chained assignment.
			bFixedControllPanelPath		= menuItemFixedControlPanel.Checked	= menuItemFixedControlPanel.Checked ? false : true;
			// The listing is rebuilt with the new setting only when the header text names the
			// Control Panel, in Japanese or English, at a position past its first character.
			if(FileHeadTextBox.Text.IndexOf(@"コントロール パネル")	> 0
				|| FileHeadTextBox.Text.IndexOf(@"Control Panel")	> 0)
			{
				fileViewOfSpecialFolder(ShellSpecialFolderConstants.ssfCONTROLS);
			}
		}

		/// <summary>
		/// ファイル選択時にプレビューを表示するかどうか
		/// </summary>
		private void menuDontDispDocument_Click(object sender, System.EventArgs e) {
			// While previews are off, the web browser and Acrobat Reader items are disabled.
			// Turning previews on enables them again.
			bDontDisplayDocumentContent = menuDontDispDocument.Checked = !menuDontDispDocument.Checked;
			if(bDontDisplayDocumentContent == true) {
				menuWebBrouser.Enabled = false;
				menuAcroReader.Enabled = false;
			} else {
				menuWebBrouser.Enabled = true;
				menuAcroReader.Enabled = true;
			}
		}

		/// <summary>
		/// 設定を保存しない
		/// </summary>
		private void menuSaveSettingValue_Click(object sender, System.EventArgs e) {
			// Only the check mark changes here. Form1_FormClosing saves it as SaveSettingValue.
			menuSaveSettingValue.Checked = !menuSaveSettingValue.Checked;
		}

		/// <summary>
		/// ゴミ箱を空にする
		/// </summary>
		private void menuEmptyRecycleBin_Click(object sender, System.EventArgs e) {
			// cbSize must be set before SHQueryRecycleBin is called. With a null root, the call
			// counts the items in the recycle bins of all drives, and that count is shown in the
			// prompt.
			Win32.SHQUERYRBINFO info = new Win32.SHQUERYRBINFO();
			info.cbSize = Marshal.SizeOf(typeof(Win32.SHQUERYRBINFO));
			Win32.API.SHQueryRecycleBin(null, ref info);
			if(MessageBox.Show(info.i64NumItems.ToString() + @"個のファイルがあります。すべてのゴミ箱を空にしますがよろしいですか？", "注意", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				// The shell's own confirmation and sound are turned off, since the prompt above
				// has already asked.
				Win32.API.SHEmptyRecycleBin(IntPtr.Zero, null, Win32.RecycleFlags.SHERB_NOCONFIRMATION | Win32.RecycleFlags.SHERB_NOSOUND);
				// The list is refreshed only when the header shows the recycle bin, matched past
				// the first character in Japanese or English.
				if(FileHeadTextBox.Text.IndexOf(@"ごみ箱")		> 0
					|| FileHeadTextBox.Text.IndexOf(@"ゴミ箱")	> 0
					|| FileHeadTextBox.Text.IndexOf(@"Recycle Bin") > 0)
				{
					UpdateListView();
				}
			}
		}

		/// <summary>
		/// EXIF情報を表示する
		/// </summary>
		private void	menuExif_Click(object sender, System.EventArgs e) {
			String file;
			if(FolderPath.EndsWith(@"\")) {
				file = FolderPath + this.FileListView.FocusedItem.Text;
			}
			else {
				file = FolderPath + @"\" + this.FileListView.FocusedItem.Text;
			}
			if((file == string.Empty) || !File.Exists(file)) {
				return;
			}
			// EXIF data comes from the loaded bitmap's PropertyItems, so nothing is shown without
			// a bitmap preview, even when the file exists.
			if(aViewBitmap != null) {
				ExifInformation ex = new ExifInformation(aViewBitmap, aViewBitmap.PropertyItems, file, exiftag);
				ex.ShowDialog();
			}
		}

		/// <summary>
		/// パスのコピーを表示する
		/// </summary>
		private void	menuPathCopy_Click(object sender, System.EventArgs e) {
			// Combine adds a separator only where none is: "C:\" becomes "C:\a.txt".
			PathCopyDialog pcd = new PathCopyDialog(Path.Combine(FolderPath, this.FileListView.SelectedItems[0].Text));
			pcd.ShowDialog();
		}

		/// <summary>
		/// SendTo ポップアップ中
		/// </summary>
		private void	menuSendTo_Click(object sender, System.EventArgs e) {
			// Only an argument whose type is exactly SendToClickEventArgs is handled. The full
			// path of the first selected item is written into it for the caller to read.
			if(e.GetType() == typeof(megaBYTE.SendToClickEventArgs)) {
				megaBYTE.SendToClickEventArgs ex = (megaBYTE.SendToClickEventArgs)e;
				// Trailing backslashes are trimmed and one is added back, so "C:\" and "C:" both
				// give "C:\a.txt".
				ex.FileName = FolderPath.TrimEnd(new char[]{'\\'}) + @"\" + this.FileListView.SelectedItems[0].Text;
			} else {
				return;
			}
		}

		/// <summary>
		/// コマンドウィンドウを表示する
		/// </summary>
		private void	menuDispComWindow_Click(object sender, System.EventArgs e) {
			TreeNode tvNode = this.FolderTreeView.ActiveTreeView.SelectedNode;
			if(FolderPath != String.Empty && tvNode != null) {
				// The working folder comes from the selected tree node's ShellItem path, not from
				// FolderPath, and it must exist on disk.
				string folderPath = ((ExplorerTreeView.ShellItem)tvNode.Tag).GetPath();
				if(Directory.Exists(folderPath) == false) {
					MessageBox.Show("フォルダーが存在しません。");
					return;
				}
				ProcessStartInfo	startInfo = new ProcessStartInfo();
				string	winPath = Environment.SystemDirectory;
				// On a 64-bit OS, "system32" in the system directory is swapped for "SysWOW64", so
				// "C:\Windows\system32" becomes "C:\Windows\SysWOW64" and the 32-bit cmd.exe is
				// started. Replace matches case exactly.
				if(Environment.Is64BitOperatingSystem == true) {
					winPath = winPath.Replace(@"system32", @"SysWOW64");
				}
				string	comPath = Path.Combine(winPath, @"cmd.exe");
				if(string.IsNullOrEmpty(comPath)) {
						MessageBox.Show("cmd.exeが存在しません。");
						return;
				}
				startInfo.FileName = comPath;
				startInfo.CreateNoWindow		= false;
				startInfo.WorkingDirectory		= folderPath;
				startInfo.UseShellExecute		= true;
				// Any exception from Process.Start is shown in a message box.
				try {
					Process.Start(startInfo);
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
					return;
				}
			}
		}

		/// <summary>
		/// パスの表示
		/// </summary>
		private void FileHeadTextBox_TextChanged(object sender, EventArgs e) {
			// Every header change replaces the watcher. With no folder shown, no new watcher is
			// created.
			if(watcher != null) {
				watcher.Dispose();
				watcher = null;
			}
			if(FolderPath == string.Empty) {
				return;
			}
			watcher = new System.IO.FileSystemWatcher();
			// Setting Path throws when FolderPath is not an existing directory.
			watcher.Path = FolderPath;
			watcher.NotifyFilter = NotifyFilters.FileName
				| NotifyFilters.DirectoryName
				| NotifyFilters.LastWrite
				| NotifyFilters.LastAccess;
			// すべてのファイルを監視
			watcher.Filter = "";
			// Events are marshalled to the form's UI thread, so watcher_Changed can touch the list
			// directly.
			watcher.SynchronizingObject = this;
			// Only Deleted is handled, so changes, creations and renames do not refresh the list.
			watcher.Deleted += new System.IO.FileSystemEventHandler(watcher_Changed);
			watcher.EnableRaisingEvents = true;
		}
		/// <summary>
		/// 監視フォルダーでの削除時の処理
		/// </summary>
		private void watcher_Changed(object source, System.IO.FileSystemEventArgs e)
		{
			// Rebuilds the list once for each delete event, so deleting several entries gives
			// several refreshes.
			UpdateListView();
		}

        /// <summary>
        /// Opens the list definition dialog modally. Its result is not read here.
        /// </summary>
        private void menuListFormat_Click(object sender, EventArgs e) {
            ListDefintionDialog	ldd = new ListDefintionDialog();
            ldd.ShowDialog();
        }
	}

	#region MailServerの参照
	// MailServer の概要の説明です。
	public class MailServer : System.Windows.Forms.Form {
	    /// <summary> 
	    /// 必要なデザイナ変数です。
	    /// </summary>
	    private System.Windows.Forms.Label Title;
	    private System.Windows.Forms.Button button1;
	    private System.Windows.Forms.Button button2;
	    private System.ComponentModel.Container components;
	    private System.Windows.Forms.TextBox ServerAddressText;

	    /// <summary>
	    /// Chooses the registry value written on OK: 0 stores "SERVER", and any other number stores
	    /// "ADDRESS".
	    /// </summary>
	    private int which;
	    public MailServer(int i) {
	        //
	        // WINDOWS フォーム デザイナ サポートに必要です。
	        //
	        InitializeComponent();

	        which = i;
	    }
	    /// <summary>
	    /// 使用中のリソースに後処理を実行します。
	    /// </summary>
	    protected override void Dispose( bool disposing ) {
	        if( disposing ) {
	            if (components != null) {
	                components.Dispose();
	            }
	        }
	        base.Dispose( disposing );
	    }

	    #region Windows フォーム デザイナで生成されたコード 
	    private void InitializeComponent() {
	        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MailServer));
	        this.Title = new System.Windows.Forms.Label();
	        this.ServerAddressText = new System.Windows.Forms.TextBox();
	        this.button1 = new System.Windows.Forms.Button();
	        this.button2 = new System.Windows.Forms.Button();
	        this.SuspendLayout();

	        this.Title.Location = new System.Drawing.Point(16, 16);
	        this.Title.Name = "Title";
	        this.Title.Size = new System.Drawing.Size(192, 24);
	        this.Title.TabIndex = 0;
	        this.Title.Text = "メールサーバー名を入力してください。";
	        this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

	        this.ServerAddressText.Location = new System.Drawing.Point(208, 16);
	        this.ServerAddressText.Name = "ServerAddressText";
	        this.ServerAddressText.Size = new System.Drawing.Size(320, 19);
	        this.ServerAddressText.TabIndex = 1;
	        this.ServerAddressText.Text = "";

	        this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
	        this.button1.Location = new System.Drawing.Point(440, 48);
	        this.button1.Name = "button1";
	        this.button1.Size = new System.Drawing.Size(80, 24);
	        this.button1.TabIndex = 2;
	        this.button1.Text = "設　定";
	        this.button1.Click += new System.EventHandler(this.button1_Click);

	        this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	        this.button2.Location = new System.Drawing.Point(16, 48);
	        this.button2.Name = "button2";
	        this.button2.Size = new System.Drawing.Size(80, 24);
	        this.button2.TabIndex = 3;
	        this.button2.Text = "戻　る";
	        this.button2.Click += new System.EventHandler(this.button2_Click);

	        this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
	        this.ClientSize = new System.Drawing.Size(544, 77);
	        this.Controls.Add(this.button2);
	        this.Controls.Add(this.button1);
	        this.Controls.Add(this.ServerAddressText);
	        this.Controls.Add(this.Title);
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
	        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	        this.MaximizeBox = false;
	        this.Name = "MailServer";
	        this.ShowInTaskbar = false;
	        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
	        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	        this.Text = "メールサーバーの登録";
	        this.ResumeLayout(false);
	    }
	    #endregion
	    #region イベント処理
	    /// <summary>
	    /// Opens or creates the Define key under the current user and writes the text box to the
	    /// value chosen by which. The button's OK DialogResult then closes the dialog.
	    /// </summary>
	    private void button1_Click(object sender, System.EventArgs e) {
	        RegistryKey rk;
	        rk = Registry.CurrentUser.CreateSubKey(@"Software\FileListView\Define");
	        if(which == 0) {
	            rk.SetValue( "SERVER",  ServerAddressText.Text );
	        }
	        else {
	            rk.SetValue( "ADDRESS", ServerAddressText.Text );
	        }
	        rk.Close();
	    }

	    private void button2_Click(object sender, System.EventArgs e) {
	        Close();
	    }
	    #endregion
	    #region public 変数
	    /// <summary>
	    /// Write-only: sets the prompt label's text.
	    /// </summary>
	    public string title {
	        set {
	            Title.Text = value;
	        }
	    }
	    /// <summary>
	    /// Write-only: sets the window caption.
	    /// </summary>
	    public string caption {
	        set {
	            this.Text = value;
	        }
	    }
	    public string name {
	        get {
	            return ServerAddressText.Text;
	        }
	        set {
	            ServerAddressText.Text = value;
	        }
	    }
	    #endregion
	}
	#endregion
}
