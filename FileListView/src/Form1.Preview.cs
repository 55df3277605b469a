/*
 * Shows a preview of the file selected in the list, choosing by lowercase extension between the
 * picture box, the text box, the ZIP list, the embedded browser and the media player. Each new
 * selection first calls ControlClear(true), which frees the previous image objects and returns
 * every pane to its default state, so only one preview is live at a time. Images are painted by
 * thumbBox_Paint from the aViewBitmap or myMetafile fields rather than through the picture box's
 * Image. Any exception while loading falls back to ControlClear(false), which drops only the
 * image.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace FileListView
{
    public partial class Form1 : Form
    {
        #region プレビュー表示

        /// <summary>
        /// ファイル選択時のプレビュー。拡張子(大文字小文字は区別しない)で表示先を決める
        /// </summary>
        private void FileListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 特殊フォルダーのアイテムはファイルではないので表示しない
            if (this.bSpecialFolderMode || this.FolderPath == string.Empty || this.FileListView.SelectedItems.Count == 0)
            {
                return;
            }

            // Mono ではフォーカスが選択より後に移るので、選択されていないフォーカス項目は使わない
            ListViewItem item = this.FileListView.FocusedItem;
            if (item == null || !item.Selected)
            {
                // Falls back to the first selected item; Count was checked above, so index 0
                // exists.
                item = this.FileListView.SelectedItems[0];
            }
            string file = Path.Combine(this.FolderPath, item.Text);
            // An item with no file behind it, such as a folder, leaves the current preview
            // untouched, because ControlClear has not run yet.
            if (!File.Exists(file))
            {
                return;
            }

            // 前のプレビューを解放してから、ステータスバーに表示中のファイル名を入れる
            this.ControlClear(true);
            this.statusBarPanel2.Text = item.Text;

            // Lowercased once, so every comparison below and the decoder lookup ignore case:
            // IMG.JPG matches .jpg.
            string ext = Path.GetExtension(file).ToLower();
            try
            {
                // Branches are tried in order and only the first match runs. An extension that any
                // installed image decoder claims is always shown as an image, even if it also
                // appears in a later list.
                if (this.IsImageFile(ext))
                {
                    // ファイルをメモリに読み込むので、表示中もファイルは削除・移動できる
                    this.imageStream = new MemoryStream(File.ReadAllBytes(file));
                    // Metafiles use their own field and property setter; thumbBox_Paint prefers
                    // myMetafile when one is set.
                    if (ext == ".wmf" || ext == ".emf")
                    {
                        this.myMetafile = new Metafile(this.imageStream);
                        this.SetImageProperty1(this.myMetafile);
                    }
                    else
                    {
                        // The bitmap is built over imageStream, which stays in its field until
                        // ControlClear closes it.
                        this.aViewBitmap = new Bitmap(this.imageStream);
                        // libgdiplus はストリームから読んだ画像に Exif を付けないので、ファイルから写す
                        if (this.aViewBitmap.PropertyItems.Length == 0)
                        {
                            // Image.FromFile holds the file only inside this using block, so the
                            // file is not locked while the preview is shown.
                            using (Image original = Image.FromFile(file))
                            {
                                foreach (PropertyItem property in original.PropertyItems)
                                {
                                    this.aViewBitmap.SetPropertyItem(property);
                                }
                            }
                        }
                        this.SetImageProperty(this.aViewBitmap);
                    }
                    this.thumbBox.Invalidate();
                }
                else if (ext == ".eps")
                {
                    byte[] data;
                    int width, height, type;
                    // When GetEPSThumData returns false, the panes stay as ControlClear left them.
                    if (this.GetEPSThumData(file, out data, out width, out height, out type))
                    {
                        // type 1 は WMF、type 0 は TIFF のプレビュー
                        this.imageStream = new MemoryStream(data);
                        if (type == 1)
                        {
                            this.myMetafile = new Metafile(this.imageStream);
                        }
                        else
                        {
                            this.aViewBitmap = new Bitmap(this.imageStream);
                        }
                        this.SetEPSProperty(width, height);
                        this.thumbBox.Invalidate();
                    }
                }
                else if (ext == ".zip")
                {
                    this.ShowZipList(file);
                }
                else if (Array.IndexOf(MediaExtensions, ext) >= 0)
                {
                    // Without the player control, media files get no preview. bMediaPlayerOn marks
                    // that ReversePlayerWindow has something to stop.
                    if (this.bMediaPlayer)
                    {
                        this.axWindowsMediaPlayer1.URL = file;
                        this.axWindowsMediaPlayer1.Visible = true;
                        this.thumbBox.Visible = false;
                        this.bMediaPlayerOn = true;
                    }
                }
                else if (Array.IndexOf(DocumentExtensions, ext) >= 0 || (ext == ".pdf" && this.menuAcroReader.Checked))
                {
                    // PDF reaches this branch only while menuAcroReader is checked; otherwise it
                    // matches no branch at all. The browser is also skipped when
                    // bDontDisplayDocumentContent is set.
                    if (this.bWebBrouser && !this.bDontDisplayDocumentContent)
                    {
                        this.webBrowser1.Navigate(file);
                        this.webBrowser1.Visible = true;
                        this.summaryBox.Visible = false;
                        this.bWebBrouserOn = true;
                    }
                }
                else if (ext == ".rtf")
                {
                    this.summaryBox.LoadFile(file, RichTextBoxStreamType.RichText);
                    // aTextFilePath records which text file is shown; ControlClear(true) resets it
                    // to empty.
                    this.aTextFilePath = file;
                }
                else if (Array.IndexOf(TextExtensions, ext) >= 0)
                {
                    this.summaryBox.Text = File.ReadAllText(file, this.GetFileEncoding(file));
                    this.aTextFilePath = file;
                }
            }
            catch (Exception ex)
            {
                // 読めないファイルは何も表示しない
                Debug.WriteLine(ex.Message);
                // Only the image objects are released here; any text already loaded and the file
                // name in the status bar stay.
                this.ControlClear(false);
            }
        }

        /// <summary>
        /// Entries must be lowercase with a leading dot, because they are compared against the
        /// lowercased result of Path.GetExtension.
        /// </summary>
        private static readonly string[] MediaExtensions =
        {
            ".mp3", ".wav", ".wma", ".mid", ".midi", ".rmi", ".aif", ".aiff", ".au", ".snd", ".m4a", ".aac",
            ".avi", ".wmv", ".asf", ".mpg", ".mpeg", ".m1v", ".mp2", ".mp4", ".m4v", ".mov", ".3gp",
        };

        private static readonly string[] DocumentExtensions = { ".htm", ".html", ".mht", ".xml" };

        private static readonly string[] TextExtensions =
        {
            ".txt", ".text", ".log", ".csv", ".ini", ".inf", ".bat", ".cmd", ".c", ".cpp", ".h", ".cs", ".vb", ".java", ".js", ".css", ".sql",
        };

        /// <summary>
        /// 読み込める画像か、キャッシュしたデコーダーの拡張子で調べる
        /// </summary>
        private bool IsImageFile(string ext)
        {
            // decoders must be filled before the first selection; every call scans it from the
            // start.
            foreach (ImageCodecInfo ici in this.decoders)
            {
                // FilenameExtension は "*.JPG;*.JPEG;*.JPE;*.JFIF" の形
                if (Array.IndexOf(ici.FilenameExtension.ToLower().Split(';'), "*" + ext) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ZIP書庫内のファイル一覧を、テキストボックスの代わりに表示する
        /// </summary>
        private void ShowZipList(string file)
        {
            // BeginUpdate holds repainting until all entries are added. The ZIP list then takes
            // the text box's place, and ControlClear(true) swaps the two back.
            this.ZipList.BeginUpdate();
            using (ZipFile zipFile = new ZipFile(file))
            {
                foreach (ZipEntry entry in zipFile)
                {
                    // Columns are the name with its system icon, uncompressed size, compressed
                    // size, then date and time from the entry's timestamp. Directory entries are
                    // listed like files.
                    ListViewItem item = new ListViewItem(entry.Name, this.sysilsSmall.IconIndex(entry.Name));
                    item.SubItems.Add(entry.Size.ToString());
                    item.SubItems.Add(entry.CompressedSize.ToString());
                    item.SubItems.Add(entry.DateTime.ToShortDateString());
                    item.SubItems.Add(entry.DateTime.ToShortTimeString());
                    this.ZipList.Items.Add(item);
                }
            }
            this.ZipList.EndUpdate();
            this.ZipList.Visible = true;
            this.summaryBox.Visible = false;
        }

        /// <summary>
        /// フォーカスが外れたときは何もしない
        /// </summary>
        private void FileListView_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 画像をアスペクト比を保ってサムネイルの中央に描く。
        /// 小さい画像は bImageEnlarge のときだけ拡大する
        /// </summary>
        private void thumbBox_Paint(object sender, PaintEventArgs e)
        {
            Image image = (this.myMetafile != null) ? (Image)this.myMetafile : this.aViewBitmap;
            if (image == null)
            {
                return;
            }

            Rectangle box = this.thumbBox.ClientRectangle;
            // The smaller of the two ratios makes the whole image fit. A 400x100 image in a
            // 200x150 box gets min(0.5, 1.5) = 0.5 and is drawn 200x50 at (0, 50).
            float scale = Math.Min((float)box.Width / image.Width, (float)box.Height / image.Height);
            // A 50x50 image in the same box would scale by 3; without bImageEnlarge it stays 50x50
            // and is drawn at (75, 50).
            if (scale > 1 && !this.bImageEnlarge)
            {
                scale = 1;
            }
            int width = (int)(image.Width * scale);
            int height = (int)(image.Height * scale);

            // intpo sets the resampling mode used when the image is scaled.
            e.Graphics.InterpolationMode = this.intpo;
            e.Graphics.DrawImage(image, (box.Width - width) / 2, (box.Height - height) / 2, width, height);
        }

        #endregion

        #region プレビューの解放

        /// <summary>
        /// プレビューを解放する。false のときは画像だけ、true のときはテキスト、ZIP一覧、
        /// ブラウザ、メディアプレイヤー、ステータスバーも元に戻す
        /// </summary>
        private void ControlClear(bool bAll)
        {
            if (this.imageStream != null)
            {
                this.imageStream.Close();
                this.imageStream = null;
            }
            if (this.aViewBitmap != null)
            {
                this.aViewBitmap.Dispose();
                this.aViewBitmap = null;
            }
            if (this.myMetafile != null)
            {
                this.myMetafile.Dispose();
                this.myMetafile = null;
            }
            this.SetImageProperty(null);

            // ピクチャーボックス Imageプロパティ解放
            if (this.thumbBox.Image != null)
            {
                this.thumbBox.Image.Dispose();
                this.thumbBox.Image = null;
            }
            this.thumbBox.Invalidate();

            // The error path stops here, so text, the ZIP list, the browser and the player keep
            // their state.
            if (!bAll)
            {
                return;
            }

            // Passing false asks each helper to shut its pane down if that pane is active; true
            // would leave it alone.
            this.ReverseWebWindow(false);
            this.ReversePlayerWindow(false);

            this.summaryBox.Clear();
            this.aTextFilePath = string.Empty;
            this.ZipList.Items.Clear();
            this.ZipList.Visible = false;
            this.summaryBox.Visible = true;

            // ステータスバーパス情報
            this.statusBarPanel2.Text = string.Empty;
        }

        /// <summary>
        /// メディアプレイヤーを使わなくなったら、再生中のファイルを止めてサムネイルに戻す
        /// </summary>
        private void ReversePlayerWindow(bool bOn)
        {
            // Acts only when bOn is false and the player was turned on for a preview, so repeated
            // calls do nothing after the first.
            if (bOn || !this.bMediaPlayerOn)
            {
                return;
            }

            // 停止
            this.axWindowsMediaPlayer1.Ctlcontrols.stop();
            // WMPプロパティ解放
            this.axWindowsMediaPlayer1.close();
            // Clearing URL after close leaves the control empty before it is hidden and the
            // thumbnail returns.
            this.axWindowsMediaPlayer1.URL = "";
            this.axWindowsMediaPlayer1.Visible = false;
            this.thumbBox.Visible = true;
            this.bMediaPlayerOn = false;
        }

        /// <summary>
        /// WEBブラウザを使わなくなったら、表示中のページを閉じてテキストボックスに戻す
        /// </summary>
        private void ReverseWebWindow(bool bOn)
        {
            if (bOn || !this.bWebBrouserOn)
            {
                return;
            }

            // Drops the reference to the loaded document before the browser moves away from it.
            this.oDocument = null;

            // ブラウザのURLをClearするためのコード
            this.webBrowser1.Navigate("about:blank");
            // Navigating to about:blank replaces the shown file, and Stop halts any load still
            // running.
            this.webBrowser1.Stop();
            this.webBrowser1.Visible = false;
            this.summaryBox.Visible = true;
            this.bWebBrouserOn = false;
        }

        #endregion
    }
}
