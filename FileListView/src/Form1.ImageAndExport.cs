/*
 * Fills the image property boxes for bitmaps, metafiles and EPS files, reads the preview embedded
 * in a binary EPS file, and handles the form's save, list-export, folder-delete, context-menu,
 * image-conversion and rotation commands. Shared state lives in form fields: aViewBitmap and
 * myMetafile hold the image the image commands act on, FolderPath the listed folder, aTextFilePath
 * the summary text file, and FileListView and ZipList supply the rows that the export handlers
 * write out. The popup handlers enable or disable menu items from that same state just before a
 * menu opens, so menuZipList, for example, is only enabled while both lists have rows. Conversion
 * uses aViewBitmap when it is set and falls back to myMetafile, while the rotate commands try the
 * metafile first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
#region 追加
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Xml;
using ExplorerTreeView;
using ICSharpCode.SharpZipLib.Zip;
using AxWMPLib;
using System.Text;
using System.Diagnostics;
using System.Drawing.IconLib;
using System.Drawing.Printing;
#endregion



namespace FileListView
{
    public partial class Form1 : Form
    {
        #region ImageとMetafileのProperty
        /// <summary>
        /// Looks up the codec in this.decoders whose FormatID equals the bitmap's RawFormat GUID,
        /// then shows that codec's description with the pixel width and height. If no codec
        /// matches, the loop ends without touching the three boxes, so they keep whatever they
        /// showed before; a null bitmap clears them.
        /// </summary>
        private void SetImageProperty(Bitmap aViewBitmap)
        {
            if (aViewBitmap != null)
            {
                foreach (ImageCodecInfo ice in this.decoders)
                {
                    try
                    {
                        // If reading RawFormat or the size throws, the catch clears the boxes and
                        // the loop moves on to the next codec, so a later match could still fill
                        // them.
                        if (ice.FormatID == aViewBitmap.RawFormat.Guid)
                        {
                            this.FormatBox.Text = ice.FormatDescription;
                            this.WidthBox.Text = aViewBitmap.Width.ToString();
                            this.HeightBox.Text = aViewBitmap.Height.ToString();
                            break;
                        }
                    }
                    catch
                    {
                        this.FormatBox.Text = "";
                        this.WidthBox.Text = "";
                        this.HeightBox.Text = "";
                    }
                }
            }
            else
            {
                this.FormatBox.Text = "";
                this.WidthBox.Text = "";
                this.HeightBox.Text = "";
            }
        }

        /// <summary>
        /// Same lookup as SetImageProperty, for a metafile; the size shown is the metafile's Size,
        /// read once into aSize.
        /// </summary>
        private void SetImageProperty1(Metafile aMetaFile)
        {
            if (aMetaFile != null)
            {
                foreach (ImageCodecInfo ice in this.decoders)
                {
                    try
                    {
                        if (ice.FormatID == aMetaFile.RawFormat.Guid)
                        {
                            this.FormatBox.Text = ice.FormatDescription;
                            Size aSize = aMetaFile.Size;
                            this.WidthBox.Text = aSize.Width.ToString();
                            this.HeightBox.Text = aSize.Height.ToString();
                            break;
                        }
                    }
                    catch
                    {
                        this.FormatBox.Text = "";
                        this.WidthBox.Text = "";
                        this.HeightBox.Text = "";
                    }
                }
            }
            else
            {
                this.FormatBox.Text = "";
                this.WidthBox.Text = "";
                this.HeightBox.Text = "";
            }
        }

        /// <summary>
        /// Shows the fixed format name EPS with the given size. Both values must be above zero;
        /// anything else clears all three boxes, such as the -1 a failed GetEPSThumData call leaves
        /// or a negative size from a reversed BoundingBox.
        /// </summary>
        private void SetEPSProperty(int width, int height)
        {
            if (width > 0 && height > 0)
            {
                FormatBox.Text = "EPS";
                WidthBox.Text = width.ToString();
                HeightBox.Text = height.ToString();
            }
            else
            {
                FormatBox.Text = "";
                WidthBox.Text = "";
                HeightBox.Text = "";
            }
        }
        #endregion

        #region EPS画像サムネイル取得
        /// <summary>
        /// Reads the preview embedded in a binary EPS file. Returns true only when the signature,
        /// the PostScript header line and a four-number BoundingBox are all found and one of the
        /// two offsets is non-zero. On false, data stays null and width, height and type stay -1.
        /// Open or read failures are not caught here and reach the caller. The file is closed
        /// either way.
        /// </summary>
        private bool GetEPSThumData(
            string aPath, out byte[] data, out int width, out int height, out int type)
        {
            // All outputs are set first so that every early return leaves them with defined
            // values.
            data = null;
            width = -1;
            height = -1;
            type = -1;

            using Stream aInStream = new FileStream(
                                  aPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // BinaryReader reads little-endian values, so the signature and the offsets that
            // follow are taken as little-endian 32-bit numbers.
            BinaryReader aReader = new BinaryReader(aInStream);

            // The first four bytes must equal this fixed signature; any file whose first four
            // bytes differ returns false here with nothing else read.
            if (aReader.ReadUInt32() != 0xC6D3D0C5)
            {
                aReader.Close();
                aInStream.Close();
                return false;
            }
            // The two 32-bit values after the signature are read only to step past them.
            aReader.ReadInt32();
            aReader.ReadInt32();

            // The offsets are byte positions in the file, and the lengths are the byte counts read
            // from them. The WMF pair is tried first (type 1), then the TIFF pair (type 0).
            Int32 wmfOffset = aReader.ReadInt32();
            Int32 wmfLength = aReader.ReadInt32();
            Int32 tiffOffset = aReader.ReadInt32();
            Int32 tiffLength = aReader.ReadInt32();

            // After this 16-bit value is skipped, the reader sits 30 bytes into the file (4 + 6 ×
            // 4 + 2). The next 1000 bytes are taken as the start of the PostScript text; a shorter
            // file yields fewer bytes.
            aReader.ReadUInt16();
            byte[] buf = aReader.ReadBytes(1000);

            // Wrapping the buffer in a read-only MemoryStream lets a StreamReader split it into
            // lines. The header check and the BoundingBox search below only ever see text inside
            // these 1000 bytes.
            MemoryStream aMemoryStream = new MemoryStream(buf, 0, buf.Length, false, false);


            // The text is decoded as Shift-JIS; the markers searched for are plain ASCII, which
            // reads the same in it.
            StreamReader aTextReader = new StreamReader(aMemoryStream, System.Text.Encoding.GetEncoding("Shift-JIS"));
            string aSampleString = aTextReader.ReadLine();
            // The first line must contain both the PostScript header and the EPSF marker, as in
            // %!PS-Adobe-2.0 EPSF-2.0. If either is missing, the method closes everything and
            // returns false.
            if (aSampleString.IndexOf("%!PS-Adobe-") < 0 || aSampleString.IndexOf("EPSF-") < 0)
            {
                aMemoryStream.Close();
                aTextReader.Close();
                aReader.Close();
                aInStream.Close();
                return false;
            }

            ///////////////////////////////////////////////////////////////////////////
            //'%!PS-Adobe-2.0 EPSF-2.0
            //'%%BoundingBox:: 0 0 192 191
            //'%%CropBox:: 0.000000 0.000000 192.000000 191.000000
            //'%%Creator: Canon Color BJ Print
            //'%%CreationDate: 06.9.8
            //'%%Title: petual
            //'%%Orientation: Portrait
            //'%%PaperSize: A4
            //'%%PrintQuality: High
            //'%%EndComments
            //'%%BeginSetup
            //'%SetPaper:A4:Portrait
            //'%ColorType:COLOR
            //'%DoubleTone:True
            //'%UseHalftone2MediaType:
            //'%MonoColorModel:RGB
            //'%Cleaning:OFF
            //'%PowerSave:True
            //'%PowerSaveTime:10
            //'%UVCut:FALSE
            //'%XCompression:OFF
            //'%FullColorBuf:OFF
            ///////////////////////////////////////////////////////////////////////////
            string aSearchString = "%%BoundingBox:: ";
            string aLineString = "";
            string[] aStrings = null;

            // Scans at most nReadLineConstant further lines and stops early at the end of the
            // buffered text. The counter is declared outside the loop so the test after it can
            // tell whether the limit was reached.
            int i = 0;
            for (i = 0; i < nReadLineConstant && aTextReader.Peek() != -1; i++)
            {
                aLineString = aTextReader.ReadLine();
                int index = aLineString.IndexOf("%%BoundingBox");
                if (index >= 0)
                {
                    // TrimStart removes leading characters that appear anywhere in the search
                    // string; it does not strip the string as a prefix. So both %%BoundingBox:: 0
                    // 0 192 191 and %%BoundingBox: 0 0 192 191 reduce to 0 0 192 191. Trimming
                    // stops at the first digit or minus sign, since neither is in the set.
                    char[] charsToTrim = aSearchString.ToCharArray();
                    string stSectionString = aLineString.TrimStart(charsToTrim);
                    aStrings = stSectionString.Split(' ');
                    // Exactly four space-separated parts are needed. Any other count returns false
                    // at the first BoundingBox line found, without looking for another. A trailing
                    // or doubled space counts, since it adds an empty part: 0 0 192 191 followed
                    // by a space splits into five.
                    if (aStrings.Length == 4) break;
                    aMemoryStream.Close();
                    aTextReader.Close();
                    aReader.Close();
                    aInStream.Close();
                    return false;
                }
            }
            // Reaching the line limit without a BoundingBox returns false. If the text ran out
            // first, aStrings is still null, so the conversion below throws and also ends in
            // false.
            if (i == nReadLineConstant)
            {
                aMemoryStream.Close();
                aTextReader.Close();
                aReader.Close();
                aInStream.Close();
                return false;
            }
            // The text readers are finished here. The file stream stays open because the preview
            // bytes are read from it below.
            aMemoryStream.Close();
            aTextReader.Close();

            Int16 X_Left = 0;
            Int16 Y_Top = 0;
            Int16 X_Right = 0;
            Int16 Y_Bottom = 0;
            // Convert.ToInt16 only accepts whole numbers from -32768 to 32767. A decimal such as
            // 0.5, an out-of-range value or a missing part throws, and the method returns false.
            try
            {
                X_Left = Convert.ToInt16(aStrings[0]);
                Y_Top = Convert.ToInt16(aStrings[1]);
                X_Right = Convert.ToInt16(aStrings[2]);
                Y_Bottom = Convert.ToInt16(aStrings[3]);
            }
            catch
            {
                aReader.Close();
                aInStream.Close();
                return false;
            }

            // Width is the third number minus the first, and height the fourth minus the second,
            // so 0 0 192 191 gives 192 by 191. The Int16 values are widened to int before
            // subtracting, so the difference cannot overflow. Reversed coordinates give a negative
            // size.
            width = X_Right - X_Left;
            height = Y_Bottom - Y_Top;

            // A non-zero WMF offset wins even when a TIFF preview is also present. ReadBytes takes
            // wmfLength bytes from that position, or fewer if the file ends first.
            if (wmfOffset != 0)
            {
                type = 1;
                aInStream.Position = wmfOffset;
                data = aReader.ReadBytes(wmfLength);
            }
            else
            {
                if (tiffOffset != 0)
                {
                    type = 0;
                    aInStream.Position = tiffOffset;
                    data = aReader.ReadBytes(tiffLength);
                }
                else
                {
                    // When both offsets are zero there is no preview to return, so the method
                    // returns false. Width and height already hold the BoundingBox size at this
                    // point.
                    aReader.Close();
                    aInStream.Close();
                    return false;
                }
            }
            // Success closes the reader and the stream here; the using declaration would also
            // close the stream when the method ends.
            aReader.Close();
            aInStream.Close();
            return true;
        }
        #endregion

        #region FormClosingイベント
        /// <summary>
        /// Writes summaryBox back to aTextFilePath, replacing any existing file. Empty text returns
        /// without touching the file. A path ending in lowercase .rtf is saved as rich text with
        /// formatting; any other path, including one ending in .RTF, gets only the plain text.
        /// </summary>
        private void menuSave_Click(object sender, EventArgs e)
        {
            // はじめに、テキストがなければ保存せずに抜ける
            if (summaryBox.Text == "")
            {
                return;
            }

            // テキストファイルの上書きを行う場合
            if (File.Exists(aTextFilePath) == true)
            {
                File.Delete(aTextFilePath);
            }

            if (aTextFilePath.EndsWith(".rtf") == true)
            {
                summaryBox.SaveFile(aTextFilePath, RichTextBoxStreamType.RichText);
            }
            else
            {
                // SaveFile の PlainText は Mono では ASCII になるので、既定のエンコードで書く
                File.WriteAllText(aTextFilePath, summaryBox.Text, Encoding.Default);
            }
        }

        /// <summary>
        /// Asks for a target file and writes summaryBox there, as rich text for a lowercase .rtf
        /// name and as plain text otherwise. Empty text returns before any dialog is shown.
        /// </summary>
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            if (summaryBox.Text == "")
            {
                return;
            }

            SaveFileDialog aSaveFileDialog = new SaveFileDialog();
            // The current text file path, when set, pre-fills the dialog, which opens in
            // FolderPath.
            if (aTextFilePath != "")
            {
                aSaveFileDialog.FileName = aTextFilePath;
            }
            aSaveFileDialog.AddExtension = true;
            aSaveFileDialog.DefaultExt = "txt";

            aSaveFileDialog.Filter = @"テキストファイル(*.txt)|*.txt|RTFファイル(*.rtf)|*.rtf";
            aSaveFileDialog.InitialDirectory = FolderPath;
            aSaveFileDialog.Title = "保存するファイルを設定してください";
            if (aSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                String aSaveFileName = aSaveFileDialog.FileName;
                // If the chosen file's folder path is exactly the computer name string, nothing is
                // saved and the method returns.
                if (SystemInformation.ComputerName == Path.GetDirectoryName(aSaveFileName))
                {
                    return;
                }
                else
                {

                    if (aSaveFileName.EndsWith(".rtf") == true)
                    {
                        summaryBox.SaveFile(aSaveFileName, RichTextBoxStreamType.RichText);
                    }
                    else
                    {
                        // SaveFile の PlainText は Mono では ASCII になるので、既定のエンコードで書く
                        File.WriteAllText(aSaveFileName, summaryBox.Text, Encoding.Default);
                    }
                    // fileView is called for FolderPath only when the file was saved into that
                    // folder. The comparison is an exact string match, so a path that differs only
                    // in case or by a trailing separator counts as another folder.
                    if (FolderPath == Path.GetDirectoryName(aSaveFileName))
                    {
                        fileView(FolderPath);
                    }
                }
            }
        }
        #endregion

        #region フォルダとファイルの削除/作成/名前の変更

        /// <summary>
        /// Deletes a folder tree depth first: subfolders are emptied and removed before this
        /// folder's files, and the folder itself goes last. That order matters because
        /// Directory.Delete without the recursive flag needs the folder to be empty. A folder or
        /// file with the System attribute, or any failed delete, returns false at once. Whatever
        /// was deleted before that point stays deleted, and the rest stays in place.
        /// </summary>
        private bool DeleteFolder(String sFolderPath)
        {
            bool bRet;
            DirectoryInfo aDirectoryInfo = new DirectoryInfo(sFolderPath);
            // A system folder is refused before anything inside it is touched.
            if ((aDirectoryInfo.Attributes & FileAttributes.System) != 0)
            {
                return false;
            }
            DirectoryInfo[] aC_DirInfo = aDirectoryInfo.GetDirectories();
            foreach (DirectoryInfo s_DirInfo in aC_DirInfo)
            {
                bRet = true;
                // The first subfolder that fails stops the whole walk, so its remaining siblings
                // and this folder's own files are left alone.
                bRet = DeleteFolder(s_DirInfo.FullName);
                if (bRet == false)
                {
                    return false;
                }
            }
            // Errors from GetDirectories or GetFiles, such as a denied listing, are not caught
            // here and reach the caller.
            FileInfo[] aC_FileInfo = aDirectoryInfo.GetFiles();
            foreach (FileInfo s_FileInfo in aC_FileInfo)
            {
                // A system file returns false even when other files in this folder were already
                // deleted in earlier iterations.
                if ((s_FileInfo.Attributes & FileAttributes.System) != 0)
                {
                    return false;
                }
                try
                {
                    s_FileInfo.Delete();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // Removes the folder once it is empty. If anything still sits in it, Directory.Delete
            // throws and false is returned.
            try
            {
                Directory.Delete(sFolderPath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ファイルリストの作成
        /// <summary>
        /// Exports the rows of FileListView to a file the user picks. The dialog offers .csv when
        /// ListFormat is 1 and .xml otherwise. The writer then produces XML only when ListFormat is
        /// 0 and CSV for any other value. Columns are paired with cells by index, so each cell is
        /// labelled with the header at the same position.
        /// </summary>
        private void menuFileList_Click(object sender, EventArgs e)
        {
			SaveFileDialog aSaveFileDialog = new SaveFileDialog();

            if (Properties.Settings.Default.ListFormat == 1)
            {
                aSaveFileDialog.Filter = @"ファイルリストファイル(*.csv)|*.csv";
                aSaveFileDialog.DefaultExt = ".csv";
            }
            else
            {
                aSaveFileDialog.Filter = @"ファイルリストファイル(*.xml)|*.xml";
                aSaveFileDialog.DefaultExt = ".xml";
            }
            aSaveFileDialog.AddExtension = true;

            // sFolder is written as the folder attribute of the XML root and forms part of the
            // first CSV header.
            String sFolder = FolderPath;
            Encoding aEnc = System.Text.Encoding.UTF8;
            // Encoding.Unicode is UTF-16 little-endian. ListEncoding 1 selects it, 2 selects
            // Shift-JIS, and 0 or any other value keeps UTF-8.
            if (Properties.Settings.Default.ListEncoding == 1)
            {
                aEnc = System.Text.Encoding.Unicode;
            }
            else if (Properties.Settings.Default.ListEncoding == 2)
            {
                aEnc = System.Text.Encoding.GetEncoding("Shift-JIS");
            }

            if (aSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (Properties.Settings.Default.ListFormat == 0)
                {
                    XmlTextWriter objXmlWriter = null;
                    // No is the 1-based row number written on each Line element.
                    int No = 1;
                    try
                    {
                        int ItemCount = this.FileListView.Items.Count;
                        objXmlWriter = new XmlTextWriter(aSaveFileDialog.FileName, aEnc);
                        objXmlWriter.Formatting = System.Xml.Formatting.Indented;

                        // WriteStartDocument(true) writes the XML declaration with standalone set
                        // to yes.
                        objXmlWriter.WriteStartDocument(true);

                        // The result is a FileList element with folder and count attributes. It
                        // holds one Line element per row, carrying a No attribute and one child
                        // per cell, named by the column header text and holding the cell text.
                        objXmlWriter.WriteStartElement("FileList");
                        objXmlWriter.WriteAttributeString("folder", sFolder);
                        objXmlWriter.WriteAttributeString("count", ItemCount.ToString());

                        for (int rowIndex = 0; rowIndex < ItemCount; rowIndex++)
                        {
                            objXmlWriter.WriteStartElement("Line");
                            objXmlWriter.WriteAttributeString("No", No.ToString());
                            ListViewItem rowItem = FileListView.Items[rowIndex];
                            int subItemsCount = rowItem.SubItems.Count;
                            // The loop is bounded by the row's own cell count, so a row with fewer
                            // cells has fewer children. Every row must have no more cells than the
                            // view has columns.
                            for (int columnIndex = 0; columnIndex < subItemsCount; columnIndex++)
                            {
                                string fieldName = FileListView.Columns[columnIndex].Text;
                                string fileValue = rowItem.SubItems[columnIndex].Text;
                                objXmlWriter.WriteElementString(fieldName, fileValue);
                            }
                            objXmlWriter.WriteEndElement();
                            No++;
                        }
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndDocument();


                    }
                    catch (Exception ex)
                    {
                        // Any failure is shown in a message box. The finally block still closes
                        // the writer, and the completion message below is shown as well.
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        if (objXmlWriter != null)
                        {
                            objXmlWriter.Close();
                        }
                    }
                }
                else
                {
                    // The using block closes the file even when a write throws. Exceptions from
                    // this CSV branch are not caught in this method.
                    using (StreamWriter sw = new StreamWriter(aSaveFileDialog.FileName, false, aEnc))
                    {
                        int ItemCount = this.FileListView.Items.Count;
                        for (int rowIndex = 0; rowIndex < ItemCount; rowIndex++)
                        {
                            ListViewItem rowItem = FileListView.Items[rowIndex];
                            int subItemsCount = rowItem.SubItems.Count;
                            // Each row builds its own value line. The first row also builds the
                            // header line, which is written just before it.
                            StringBuilder aFieldString = new StringBuilder();
                            StringBuilder aValueString = new StringBuilder();

                            for (int columnIndex = 0; columnIndex < subItemsCount; columnIndex++)
                            {
                                if (rowIndex == 0)
                                {
                                    string fieldName = string.Empty;
                                    if (columnIndex == 0)
                                    {
                                        // When FolderPath is empty, the first header is chosen
                                        // from the text of FileHeadTextBox. Because the test is
                                        // IndexOf > 0, a match at the very start of the text does
                                        // not count.
                                        if (FolderPath == string.Empty)
                                        {
                                            if ((this.FileHeadTextBox.Text.IndexOf("ゴミ箱") > 0) || (this.FileHeadTextBox.Text.IndexOf("ごみ箱") > 0) || (this.FileHeadTextBox.Text.IndexOf("Recycle Bin") > 0))
                                            {
                                                fieldName = "ゴミ箱内の" + FileListView.Columns[columnIndex].Text;
                                                // The goto skips the later checks and the generic
                                                // folder header, so the first matching label wins.
                                                goto LBL_FINISH_LOOP;
                                            }
                                        }
                                        if (FolderPath == string.Empty)
                                        {
                                            if ((this.FileHeadTextBox.Text.IndexOf("コントロール パネル") > 0) || (this.FileHeadTextBox.Text.IndexOf("Control Panel") > 0))
                                            {
                                                fieldName = @"コントロール パネルフォルダー内の" + FileListView.Columns[columnIndex].Text;
                                                goto LBL_FINISH_LOOP;
                                            }
                                        }
                                        // Otherwise the first header is the folder path, a fixed
                                        // label and the first column's text, joined with no
                                        // separator.
                                        fieldName = sFolder + "フォルダー内の" + FileListView.Columns[columnIndex].Text;
                                    }
                                    else
                                    {
                                        fieldName = FileListView.Columns[columnIndex].Text;
                                    }
                                LBL_FINISH_LOOP:
                                    aFieldString.Append(fieldName + ",");
                                }
                                // Cell text is written as it stands, with no quoting or escaping.
                                aValueString.Append(rowItem.SubItems[columnIndex].Text + ",");
                            }

                            if (rowIndex == 0)
                            {
                                // TrimEnd removes every trailing comma, not only the last
                                // separator, so a row of a, b and two empty cells, built as a,b,,,
                                // is written as a,b.
                                sw.WriteLine(aFieldString.ToString().TrimEnd(','));
                            }
                            sw.WriteLine(aValueString.ToString().TrimEnd(','));
                        }
                    }

                }

                // The completion message follows either format, including an XML export that
                // failed and already showed its error.
                MessageBox.Show("終了しました。");
            }
        }

        /// <summary>
        /// Exports ZipList rows the same way as menuFileList_Click, with a root named ZipList that
        /// carries a file attribute with the selected item's text. FileListView.SelectedItems[0] is
        /// read here and again for the CSV header, so at least one item must be selected or the
        /// indexer throws.
        /// </summary>
        private void menuZipList_Click(object sender, EventArgs e)
        {
			SaveFileDialog aSaveFileDialog = new SaveFileDialog();

            if (Properties.Settings.Default.ListFormat == 1)
            {
                aSaveFileDialog.Filter = @"Zip書庫リストファイル(*.csv)|*.csv";
                aSaveFileDialog.DefaultExt = ".csv";
            }
            else
            {
                aSaveFileDialog.Filter = @"Zip書庫リストファイル(*.xml)|*.xml";
                aSaveFileDialog.DefaultExt = ".xml";
            }
            aSaveFileDialog.AddExtension = true;

            String sFile = FileListView.SelectedItems[0].Text;
            Encoding aEnc = System.Text.Encoding.UTF8;
            if (Properties.Settings.Default.ListEncoding == 1)
            {
                aEnc = System.Text.Encoding.Unicode;
            }
            else if (Properties.Settings.Default.ListEncoding == 2)
            {
                aEnc = System.Text.Encoding.GetEncoding("Shift-JIS");
            }

            if (aSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (Properties.Settings.Default.ListFormat == 0)
                {
                    XmlTextWriter objXmlWriter = null;
                    int No = 1;
                    try
                    {
                        int ItemCount = this.ZipList.Items.Count;
                        objXmlWriter = new XmlTextWriter(aSaveFileDialog.FileName, aEnc);
                        objXmlWriter.Formatting = System.Xml.Formatting.Indented;

                        objXmlWriter.WriteStartDocument(true);

                        objXmlWriter.WriteStartElement("ZipList");
                        objXmlWriter.WriteAttributeString("file", sFile);
                        objXmlWriter.WriteAttributeString("count", ItemCount.ToString());

                        for (int rowIndex = 0; rowIndex < ItemCount; rowIndex++)
                        {
                            objXmlWriter.WriteStartElement("Line");
                            objXmlWriter.WriteAttributeString("No", No.ToString());
                            ListViewItem rowItem = ZipList.Items[rowIndex];
                            int subItemsCount = rowItem.SubItems.Count;
                            for (int columnIndex = 0; columnIndex < subItemsCount; columnIndex++)
                            {
                                // Spaces are removed from header text before it becomes an element
                                // name, so a header such as Packed Size yields PackedSize.
                                string fieldName = ZipList.Columns[columnIndex].Text.Replace(" ", "");
                                string fileValue = rowItem.SubItems[columnIndex].Text;
                                objXmlWriter.WriteElementString(fieldName, fileValue);
                            }
                            objXmlWriter.WriteEndElement();
                            No++;
                        }
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndDocument();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        if (objXmlWriter != null)
                        {
                            objXmlWriter.Close();
                        }
                    }
                }
                else
                {
                    // As in the file list export, the header line is written once before the first
                    // row, and cells are joined by commas with trailing commas trimmed.
                    using (StreamWriter sw = new StreamWriter(aSaveFileDialog.FileName, false, aEnc))
                    {
                        int ItemCount = this.ZipList.Items.Count;
                        for (int rowIndex = 0; rowIndex < ItemCount; rowIndex++)
                        {
                            ListViewItem rowItem = ZipList.Items[rowIndex];
                            int subItemsCount = rowItem.SubItems.Count;
                            StringBuilder aFieldString = new StringBuilder();
                            StringBuilder aValueString = new StringBuilder();

                            for (int columnIndex = 0; columnIndex < subItemsCount; columnIndex++)
                            {
                                if (rowIndex == 0)
                                {
                                    // The first CSV header is the selected item's text followed by
                                    // the first column header with every ZIP removed,
                                    // case-sensitively. A selected a.zip and a header ZIP Name
                                    // give a.zip Name.
                                    if (columnIndex == 0)
                                    {
                                        string fileName = FileListView.SelectedItems[0].Text;
                                        aFieldString.Append(fileName + ZipList.Columns[columnIndex].Text.Replace("ZIP", "") + ",");
                                    }
                                    else
                                        aFieldString.Append(ZipList.Columns[columnIndex].Text + ",");
                                }
                                aValueString.Append(rowItem.SubItems[columnIndex].Text + ",");
                            }

                            if (rowIndex == 0)
                            {
                                sw.WriteLine(aFieldString.ToString().TrimEnd(','));
                            }
                            sw.WriteLine(aValueString.ToString().TrimEnd(','));
                        }
                    }
                }
                MessageBox.Show("終了しました。");
            }
        }

        /// <summary>
        /// Decides which folder commands of the tree's context menu are usable before it opens.
        /// Creating and deleting are off when FolderPath is the computer name or empty. The empty
        /// case also turns off menuDispComWindow, while the computer-name case leaves that item as
        /// it was.
        /// </summary>
        private void contextMenu2_Popup(object sender, EventArgs e)
        {
            // デフォルトフォルダにおけるフォルダ作成とフォルダ削除
            if (FolderPath == SystemInformation.ComputerName)
            {
                this.menuMakeFolder.Enabled = false;
                this.menuDeleteFolder.Enabled = false;
            }
            else if (FolderPath == string.Empty)
            {
                this.menuMakeFolder.Enabled = false;
                this.menuDeleteFolder.Enabled = false;
                this.menuDispComWindow.Enabled = false;
            }
            else
            {
                this.menuMakeFolder.Enabled = true;
                this.menuDispComWindow.Enabled = true;
                DirectoryInfo aDirectoryInfo = new DirectoryInfo(FolderPath);
                // A drive root such as C:\ has no parent, so deleting is turned off for it.
                if (aDirectoryInfo.Parent == null)
                {
                    this.menuDeleteFolder.Enabled = false;
                }
                else
                {
                    TreeNode aSelectedNode = this.FolderTreeView.ActiveTreeView.SelectedNode;
                    // Nodes[0] is the first root node of the active tree. When it is the selected
                    // node, deleting stays off even though FolderPath has a parent. The tree needs
                    // at least one node for this index.
                    TreeNode aMyComp = this.FolderTreeView.ActiveTreeView.Nodes[0];

                    if (aSelectedNode == aMyComp)
                    {
                        this.menuDeleteFolder.Enabled = false;

                    }
                    else
                    {
                        this.menuDeleteFolder.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The file list export needs rows in FileListView. The ZIP list export needs rows in both
        /// FileListView and ZipList.
        /// </summary>
        private void menuTool_Popup(object sender, EventArgs e)
        {
            if (this.FileListView.Items.Count > 0)
            {
                menuFileList.Enabled = true;
                if (ZipList.Items.Count > 0)
                {
                    menuZipList.Enabled = true;
                }
                else
                {
                    menuZipList.Enabled = false;
                }
            }
            else
            {
                menuFileList.Enabled = false;
                menuZipList.Enabled = false;
            }
        }
        #endregion

        #region ExplorerTreeView

        /// <summary>
        /// Attaches contextMenu2 only on a right press over a child control of FolderTreeView and
        /// removes it on any other press. It is set again on every press.
        /// </summary>
        private void FolderTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && FolderTreeView.GetChildAtPoint(new Point(e.X, e.Y)) != null)
            {
                FolderTreeView.ContextMenu = contextMenu2;
            }
            else
            {
                FolderTreeView.ContextMenu = null;
            }
        }

        #endregion

        #region 画像のコンテキストメニュー
        /// <summary>
        /// Conversion and editing are available when either a bitmap or a metafile is loaded. The
        /// Exif item also needs a bitmap with at least one property item, so a metafile alone never
        /// enables it.
        /// </summary>
        private void contextMenu3_Popup(object sender, EventArgs e)
        {
            if (aViewBitmap == null && myMetafile == null)
            {
                ImageConvertMenu.Enabled = false;
                menueImageEdit.Enabled = false;
                menuExif.Enabled = false;
            }
            else
            {
                ImageConvertMenu.Enabled = true;
                menueImageEdit.Enabled = true;
                if (aViewBitmap != null && aViewBitmap.PropertyItems != null && aViewBitmap.PropertyItems.Length > 0)
                {
                    menuExif.Enabled = true;
                }
                else
                {
                    menuExif.Enabled = false;
                }
            }
        }
        #endregion

        #region メタファイルの変換

        /// <summary>
        /// Draws img into a square bitmap of size by size and returns it as an Icon. Without
        /// keepAspectRatio, or for a square image, the image fills the square. Otherwise the long
        /// side fills it and the short side is centred, leaving the rest transparent. For size 32,
        /// a 200 by 100 image has ratio 2, giving w 32, h 16, x 0, y 8; a 100 by 200 image has
        /// ratio 0.5, giving w 16, h 32, x 8, y 0.
        /// </summary>
        private System.Drawing.Icon MakeIcon(Image img, int size, bool keepAspectRatio)
        {
            using Bitmap square = new Bitmap(size, size);
            using Graphics g = Graphics.FromImage(square);
            int x, y, w, h;
            if (!keepAspectRatio || img.Height == img.Width)
            {
                x = y = 0;
                w = h = size;
            }
            else
            {
                float ratio = (float)img.Width / img.Height;
                if (ratio > 1)
                {
                    w = size;
                    h = (int)(size / ratio);
                    x = 0;
                    y = (size - h) / 2;
                }
                else
                {
                    w = (int)(size * ratio);
                    h = size;
                    y = 0;
                    x = (size - w) / 2;
                }
            }
            // Bicubic interpolation smooths the scaled image, and Flush completes the drawing
            // before the bitmap is turned into an icon handle.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, x, y, w, h);
            g.Flush();
            // GetHicon creates an icon handle that FromHandle does not take ownership of, so a
            // copy is returned and the handle destroyed.
            IntPtr hIcon = square.GetHicon();
            Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
            DestroyIcon(hIcon);
            return icon;
        }


        
        /// <summary>
        /// Saves the loaded image in the format chosen by the file name's extension. The bitmap is
        /// used when set, and the metafile only when there is no bitmap. The switch compares exact
        /// lowercase strings, so a name such as photo.PNG or photo.jpeg matches no case, aFormat
        /// stays null and nothing is written.
        /// </summary>
        private void ImageConvertMenu_Click(System.Object sender, System.EventArgs e)
        {
            if (this.aViewBitmap != null)
            {
                SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = "画像を変換して保存します";
                saveFileDialog.Filter = "ビットマップファイル(*.bmp,*jpg,*.png,*.tif,*.gif,*.ico)|*.bmp;*.jpg;*.png;*.tif;*.gif;*.ico|メタファイル(*.wmf,*.emf)|*.wmf;*.emf";

                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = "bmp";

                bool bIconXPU = false;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    ImageFormat aFormat = null;
                    // Path.GetExtension includes the dot and keeps the case the user typed.
                    switch (Path.GetExtension(saveFileDialog.FileName))
                    {
                        case ".bmp":
                            aFormat = ImageFormat.Bmp;
                            break;
                        case ".emf":
                            aFormat = ImageFormat.Emf;
                            break;

                        case ".gif":
                            aFormat = ImageFormat.Gif;
                            break;
                        case ".ico":
                            aFormat = ImageFormat.Icon;
                            break;
                        case ".jpg":
                            aFormat = ImageFormat.Jpeg;
                            break;
                        case ".png":
                            aFormat = ImageFormat.Png;
                            break;
                        case ".tif":
                            aFormat = ImageFormat.Tiff;
                            break;
                        case ".wmf":
                            aFormat = ImageFormat.Wmf;
                            break;
                    }
                    if (aFormat != null)
                    {
                        if (aFormat == ImageFormat.Icon && bIconXPU == false)
                        {
                            try
                            {
                                // Vista,Win7対応
                                using Bitmap aBitmap = new Bitmap(256, 256, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                                using Graphics g = Graphics.FromImage(aBitmap);
                                // The source is stretched to 256 by 256 into a 32-bit bitmap with
                                // alpha, without keeping its aspect ratio. SingleIcon.CreateFrom
                                // then builds the icon's images from that bitmap.
                                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                g.DrawImage(aViewBitmap, 0, 0, 256, 256);
                                MultiIcon mi = new MultiIcon();
                                SingleIcon si = mi.Add("Icon1");
                                si.CreateFrom(aBitmap, IconOutputFormat.FromWin31);

                                // dialog for select iconsize
                                int intIconSize = 15;
                                IconSize dlg = new IconSize();
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    intIconSize = dlg.Checked;
                                }

                                // intIconSize stays 15 when the size dialog is cancelled, and 15
                                // saves the whole icon. A Checked value below 15 writes only the
                                // image at zero-based index Checked minus 1, so 1 picks the first
                                // image.
                                if (intIconSize < 15)
                                {
                                    using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                                    {
                                        int selectindex = intIconSize - 1;
                                        // An index beyond the images the icon holds throws, and
                                        // the catch below reports it.
                                        si[selectindex].Icon.Save(stream);
                                    }
                                }
                                else
                                {
                                    // SingleIcon.Save writes the whole icon, with all its images,
                                    // to the chosen path.
                                    si.Save(saveFileDialog.FileName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from building the icon, from the size dialog or from
                                // writing the file are shown in a message box.
                                MessageBox.Show(ex.Message);
                            }
                        }
                        else if (aFormat == ImageFormat.Icon)
                        {
                            //マウスポインターの位置を一番左上にしてカーソルを作る
                            Cursor cursor = CustomCursor.bitmapToCursor(aViewBitmap, 0, 0);

                            // カーソルファイル（.cur）を保存する
                            using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                            {
                                CustomCursor.WriteCursorToFile(cursor, fs);
                            }
                            cursor.Dispose();
                        }
                        else if (aFormat == ImageFormat.Wmf || aFormat == ImageFormat.Emf)
                        {
                            // A 1 by 1 bitmap supplies the device context the new Metafile uses as
                            // its reference. The metafile is recorded straight into the chosen
                            // file with EmfType.EmfOnly, for .wmf as well as .emf.
                            Bitmap aBitmap = new Bitmap(1, 1);
                            Graphics g = Graphics.FromImage(aBitmap);
                            IntPtr hdc = g.GetHdc();
                            Metafile aMetafile = new Metafile(saveFileDialog.FileName, hdc, System.Drawing.Imaging.EmfType.EmfOnly);
                            g.ReleaseHdc(hdc);

                            // Drawing on a Graphics made from the metafile records the bitmap at
                            // its own size at the origin. That Graphics is disposed before the
                            // metafile so the recording is complete when the file is closed.
                            Graphics ga = Graphics.FromImage(aMetafile);
                            if (aViewBitmap != null)
                            {
                                ga.DrawImage(aViewBitmap, 0, 0);
                            }
                            ga.Dispose();
                            aMetafile.Dispose();
                            g.Dispose();
                            aBitmap.Dispose();
                        }
                        else
                        {
                            try
                            {
                                // Other raster formats go straight through Image.Save with the
                                // chosen format; any failure is shown in a message box.
                                aViewBitmap.Save(saveFileDialog.FileName, aFormat);
                            }
                            catch (Exception ex1)
                            {
                                MessageBox.Show(ex1.Message);
                            }
                        }
                    }
                }
            }

            //=============================================================
            // MetaSave Start
            //=============================================================
            else if (this.myMetafile != null)
            {
                // With no bitmap loaded, the metafile is saved using the same dialog and the same
                // extension mapping.
                SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = "画像を変換して保存します";
                saveFileDialog.Filter = "ビットマップファイル(*.bmp,*jpg,*.png,*.tif,*.gif,*.ico)|*.bmp;*.jpg;*.png;*.tif;*.gif;*.ico|メタファイル(*.wmf,*.emf)|*.wmf;*.emf";

                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = "bmp";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    bool bIconXPU = false;
                    ImageFormat aFormat = null;
                    switch (Path.GetExtension(saveFileDialog.FileName))
                    {
                        case ".bmp":
                            aFormat = ImageFormat.Bmp;
                            break;
                        case ".emf":
                            aFormat = ImageFormat.Emf;
                            break;

                        case ".gif":
                            aFormat = ImageFormat.Gif;
                            break;
                        case ".ico":
                            aFormat = ImageFormat.Icon;
                            break;
                        case ".jpg":
                            aFormat = ImageFormat.Jpeg;
                            break;
                        case ".png":
                            aFormat = ImageFormat.Png;
                            break;
                        case ".tif":
                            aFormat = ImageFormat.Tiff;
                            break;
                        case ".wmf":
                            aFormat = ImageFormat.Wmf;
                            break;
                    }
                    if (aFormat != null)
                    {
                        if (aFormat == ImageFormat.Icon && bIconXPU == false)
                        {
                            try
                            {
                                // Vista,Win7対応
                                using Bitmap aBitmap = new Bitmap(myMetafile, 256, 256);

                                using Bitmap iBitmap = new Bitmap(256, 256, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                                using Graphics g = Graphics.FromImage(iBitmap);
                                // The metafile is first rendered to a 256 by 256 bitmap, then
                                // redrawn into a 32-bit alpha bitmap from which the icon is built.
                                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                g.DrawImage(aBitmap, 0, 0, 256, 256);
                                MultiIcon mi = new MultiIcon();
                                SingleIcon si = mi.Add("Icon1");
                                si.CreateFrom(iBitmap, IconOutputFormat.FromWin31);

                                // dialog for select iconsize
                                int intIconSize = 15;
                                IconSize dlg = new IconSize();
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    intIconSize = dlg.Checked;
                                }

                                // Same size choice as for a bitmap: 15, the default when the
                                // dialog is cancelled, saves every image, and a lower value writes
                                // only the image at index Checked minus 1.
                                if (intIconSize < 15)
                                {
                                    using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                                    {
                                        int selectindex = intIconSize - 1;
                                        si[selectindex].Icon.Save(stream);
                                    }
                                }
                                else
                                {
                                    si.Save(saveFileDialog.FileName);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        else if (aFormat == ImageFormat.Icon)
                        {
                            Bitmap aBitmap = new Bitmap(myMetafile.Width, myMetafile.Height);
                            Graphics g = Graphics.FromImage(aBitmap);
                            g.DrawImage(aViewBitmap, 0, 0);
                            aBitmap.MakeTransparent(aBitmap.GetPixel(0, 0));
                            IntPtr hIcon = aBitmap.GetHicon();
                            Icon icon = System.Drawing.Icon.FromHandle(hIcon);
                            Cursor cursor = new System.Windows.Forms.Cursor(hIcon);
                            using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                            {
                                icon.Save(fs);
                            }
                            cursor.Dispose();
                            icon.Dispose();
                            DestroyIcon(hIcon);
                            aBitmap.Dispose();
                            g.Dispose();
                        }
                        else
                        {
                            try
                            {
                                // For .wmf and .emf, Save is called on the metafile itself with
                                // the chosen format.
                                if (aFormat == ImageFormat.Wmf || aFormat == ImageFormat.Emf)
                                {
                                    myMetafile.Save(saveFileDialog.FileName, aFormat);
                                }
                                else
                                {
                                    // ラスター形式へはメタファイルをビットマップに描いてから保存する
                                    using (Bitmap aBitmap = new Bitmap(myMetafile))
                                    {
                                        // A bitmap made from the metafile has the metafile's Size,
                                        // so the raster file gets those pixel dimensions.
                                        aBitmap.Save(saveFileDialog.FileName, aFormat);
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                MessageBox.Show(ex1.Message);
                            }
                        }
                    }
                }
            }
            //=============================================================
        }

        #endregion

        #region Imageを回転

        /// <summary>
        /// Turns the image a quarter turn clockwise in place and repaints thumbBox. Unlike the
        /// convert command, this checks the metafile first, so when both images are set only the
        /// metafile turns.
        /// </summary>
        private void MenuRotate90_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (this.myMetafile != null)
                {
                    myMetafile.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    // RotateFlip changes the object in place, so thumbBox only needs Invalidate to
                    // repaint; a quarter turn swaps the image's width and height.
                    thumbBox.Invalidate();
                }
                else if (this.aViewBitmap != null)
                {
                    aViewBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    thumbBox.Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rotate270FlipNone is three clockwise quarter turns, which is one quarter turn
        /// counterclockwise. The same metafile-first order applies.
        /// </summary>
        private void MenuRotateLeft90_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (this.myMetafile != null)
                {
                    myMetafile.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    thumbBox.Invalidate();
                }
                else if (this.aViewBitmap != null)
                {
                    aViewBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    thumbBox.Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Turns the image half a turn, with the same metafile-first order. Failures from
        /// RotateFlip are shown in a message box rather than passed to the caller.
        /// </summary>
        private void MenuRotate180_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (myMetafile != null)
                {
                    myMetafile.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    thumbBox.Invalidate();
                }
                else if (aViewBitmap != null)
                {
                    aViewBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    thumbBox.Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

    }
}
