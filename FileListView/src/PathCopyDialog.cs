/*
 * Splits one file path into six candidate strings, shows each as the caption of a radio button,
 * and copies the checked caption to the clipboard. The constructor derives the parts once into the
 * src fields, and SetPathRadio rebuilds every caption from those fields whenever a formatting
 * check box is clicked, so formatting never stacks on an earlier result. Four flags drive the
 * formatting: doubling backslashes, wrapping in double quotes, upper case and lower case, with the
 * upper and lower boxes kept mutually exclusive by their click handlers. ExecuteButton_Click
 * copies the checked caption, formatting included, and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FileListView
{
    public partial class PathCopyDialog : Form
    {
        /// <summary>
        /// Unformatted path parts, set only in the constructor and only read afterwards; every
        /// caption is rebuilt from these, so unticking a box restores the plain value.
        /// </summary>
        string srcpath = string.Empty;
        string srcpathNoExt = string.Empty;
        string srcFolder = string.Empty;
        string srcFileName = string.Empty;
        string srcFileNameNoExt = string.Empty;
        string srcExt = string.Empty;

        public PathCopyDialog(string fPath)
        {
            InitializeComponent();

            this.srcpath = fPath;
            // For C:\work\a.TXT this gives folder C:\work, file name a.TXT, name without extension
            // a and extension .TXT; a name with no extension leaves srcExt empty.
            srcFolder = Path.GetDirectoryName(fPath);
            srcFileName = Path.GetFileName(fPath);
            srcFileNameNoExt = Path.GetFileNameWithoutExtension(srcpath);
            srcExt = Path.GetExtension(srcpath);
            // Rejoins the folder and the extensionless name, e.g. C:\work plus a gives C:\work\a.
            srcpathNoExt = Path.Combine(srcFolder, srcFileNameNoExt);

            // Fills the six captions with the raw parts; this must follow the field assignments
            // above, since SetPathRadio reads them.
            this.SetPathRadio(false, false, false, false);

            // Gives the dialog a default selection so the copy button has a checked radio to read;
            // the radios share one group box, so checking one unchecks the others.
            FullPathRadio.Checked = true;
        }
        
        
        /// <summary>
        /// コピー実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteButton_Click(object sender, EventArgs e)
        {
            // Only the six radios live in this group box, and at most one is checked, so the first
            // checked match is the selection.
            foreach (Control item in PathDispGroupBpx.Controls)
            {
                if (item is RadioButton && ((RadioButton)item).Checked)
                {
                    // A part can be empty, e.g. ExtRadio for a file without an extension;
                    // Clipboard.SetText throws on an empty string, so the user is told and focus
                    // returns to that radio instead.
                    if (((RadioButton)item).Text == string.Empty)
                    {
                        MessageBox.Show("空白データです");
                        ((RadioButton)item).Focus();
                        return;
                    }
                    // Copies the caption as displayed, so quotes, doubled backslashes and case
                    // changes from the check boxes are part of the copied text.
                    Clipboard.SetText(((RadioButton)item).Text);
                    // Lets the caller see that a copy happened; the cancel button returns Cancel
                    // through its designer-set DialogResult.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
            }
            // Reached only when no radio in the group is checked.
            MessageBox.Show("何らかの理由でコピーできませんでした。");
        }
        
        #region checkbox event

        /// <summary>
        /// 大文字のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BigCheckBox_Clicked(object sender, EventArgs e)
        {
            // Checked already holds the new state when Click fires, so ticking upper case clears
            // lower case, which keeps SetPathRadio from ever being called with both case flags
            // true.
            if (BigCheckBox.Checked)
                SmallCheckBox.Checked = false;

                // Passes the current state of all four boxes, so the captions reflect the full
                // combination, not just this box.
                SetPathRadio(SepCheckBox.Checked, DoubleCheckBox.Checked, BigCheckBox.Checked, SmallCheckBox.Checked);
        }

        /// <summary>
        /// 小文字のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmallCheckBox_Clicked(object sender, EventArgs e)
        {
            // Mirror of the upper-case handler: ticking lower case clears upper case.
            if (SmallCheckBox.Checked)
                BigCheckBox.Checked = false;

            SetPathRadio(SepCheckBox.Checked, DoubleCheckBox.Checked, BigCheckBox.Checked, SmallCheckBox.Checked);
        }

        /// <summary>
        /// ラジオボタンの整形処理
        /// </summary>
        /// <param name="bSep"></param>
        /// <param name="bDouble"></param>
        /// <param name="bBig"></param>
        /// <param name="bSmall"></param>
        private void SetPathRadio(bool bSep, bool bDouble, bool bBig, bool bSmall)
        {
            // 標準設定の場合
            if (bSep == false && bDouble == false && bBig == false && bSmall == false)
            {
                // All flags off: show the parts unchanged. Each branch below returns after setting
                // all six captions, so at most one branch applies per call.
                this.FullPathRadio.Text = this.srcpath;
                this.FullPathNoExt.Text = this.srcpathNoExt;
                this.FolderRadio.Text = this.srcFolder;
                this.FileNameRadui.Text = this.srcFileName;
                this.FileNameNoExtRadio.Text = this.srcFileNameNoExt;
                this.ExtRadio.Text = this.srcExt;
                return;
            }
            // The branches test the flag combinations one by one; if both case flags were true no
            // branch would match and the captions would keep their previous text.
            if (bSep == false && bDouble == false && bBig == false)
            {
                // すべて小文字の場合
                if (bSmall)
                {
                    // With an empty srcpath every caption becomes empty; otherwise each part is
                    // lowered on its own, e.g. C:\work\a.TXT becomes c:\work\a.txt.
                    this.FullPathRadio.Text = this.srcpath != string.Empty ? this.srcpath.ToLower() : string.Empty;
                    this.FullPathNoExt.Text = this.srcpath != string.Empty ? this.srcpathNoExt.ToLower() : string.Empty;
                    this.FolderRadio.Text = this.srcpath != string.Empty ? this.srcFolder.ToLower() : string.Empty;
                    this.FileNameRadui.Text = this.srcpath != string.Empty ? this.srcFileName.ToLower() : string.Empty;
                    this.FileNameNoExtRadio.Text = this.srcpath != string.Empty ? this.srcFileNameNoExt.ToLower() : string.Empty;
                    this.ExtRadio.Text = this.srcpath != string.Empty ? this.srcExt.ToLower() : string.Empty;
                    return;
                }
            }
            // Upper case only, e.g. C:\work\a.TXT becomes C:\WORK\A.TXT.
            if (bSep == false && bDouble == false)
            {
                // すべて大文字の場合
                if (bBig && bSmall == false)
                {
                    this.FullPathRadio.Text = this.srcpath != string.Empty ? this.srcpath.ToUpper() : string.Empty;
                    this.FullPathNoExt.Text = this.srcpath != string.Empty ? this.srcpathNoExt.ToUpper() : string.Empty;
                    this.FolderRadio.Text = this.srcpath != string.Empty ? this.srcFolder.ToUpper() : string.Empty;
                    this.FileNameRadui.Text = this.srcpath != string.Empty ? this.srcFileName.ToUpper() : string.Empty;
                    this.FileNameNoExtRadio.Text = this.srcpath != string.Empty ? this.srcFileNameNoExt.ToUpper() : string.Empty;
                    this.ExtRadio.Text = this.srcpath != string.Empty ? this.srcExt.ToUpper() : string.Empty;
                    return;
                }
            }
            if (bSep == false)
            {
                // ダブルクォーテーションで囲んであるが大文字小文字化は無しの場合
                if (bDouble && bBig == false && bSmall == false)
                {
                    // Quotes are added even around an empty part, so a missing extension shows as
                    // "" and, being non-empty, can be copied.
                    this.FullPathRadio.Text = "\"" + this.srcpath + "\"";
                    this.FullPathNoExt.Text = "\"" + this.srcpathNoExt + "\"";
                    this.FolderRadio.Text = "\"" + this.srcFolder + "\"";
                    this.FileNameRadui.Text = "\"" + this.srcFileName + "\"";
                    this.FileNameNoExtRadio.Text = "\"" + this.srcFileNameNoExt + "\"";
                    this.ExtRadio.Text = "\"" + this.srcExt + "\"";
                    return;
                }
            }
            // Quotes plus lower case; the case change is applied inside the quotes.
            if (bSep == false)
            {
                // ダブルクォーテーションで囲み、すべて小文字化の場合
                if (bDouble  && bBig == false)
                {
                    if (bSmall)
                    {
                        this.FullPathRadio.Text = "\"" + (this.srcpath != string.Empty ? srcpath.ToLower() : string.Empty) + "\"";
                        this.FullPathNoExt.Text = "\"" + (this.srcpath != string.Empty ? srcpathNoExt.ToLower() : string.Empty) + "\"";
                        this.FolderRadio.Text = "\"" + (this.srcpath != string.Empty ? srcFolder.ToLower() : string.Empty) + "\"";
                        this.FileNameRadui.Text = "\"" + (this.srcpath != string.Empty ? srcFileName.ToLower() : string.Empty) + "\"";
                        this.FileNameNoExtRadio.Text = "\"" + (this.srcpath != string.Empty ? srcFileNameNoExt.ToLower() : string.Empty) + "\"";
                        this.ExtRadio.Text = "\"" + (this.srcpath != string.Empty ? srcExt.ToLower() : string.Empty) + "\"";
                        return;
                    }
                }
            }
            // Quotes plus upper case.
            if (bSep == false)
            {
                // ダブルクォーテーションで囲み、すべて大文字化の場合
                if (bDouble)
                {
                    if (bBig  && bSmall == false)
                    {
                        this.FullPathRadio.Text = "\"" + (this.srcpath != string.Empty ? srcpath.ToUpper() : string.Empty) + "\"";
                        this.FullPathNoExt.Text = "\"" + (this.srcpath != string.Empty ? srcpathNoExt.ToUpper() : string.Empty) + "\"";
                        this.FolderRadio.Text = "\"" + (this.srcpath != string.Empty ? srcFolder.ToUpper() : string.Empty) + "\"";
                        this.FileNameRadui.Text = "\"" + (this.srcpath != string.Empty ? srcFileName.ToUpper() : string.Empty) + "\"";
                        this.FileNameNoExtRadio.Text = "\"" + (this.srcpath != string.Empty ? srcFileNameNoExt.ToUpper() : string.Empty) + "\"";
                        this.ExtRadio.Text = "\"" + (this.srcpath != string.Empty ? srcExt.ToUpper() : string.Empty) + "\"";
                        return;
                    }
                }
            }
            // Each backslash becomes two, e.g. C:\work\a.TXT becomes C:\\work\\a.TXT; file name
            // and extension normally contain none, so they usually come out unchanged.
            if (bSep && bDouble == false && bBig == false && bSmall == false)
            {
                // フォルダ区切り文字を変換のみ
                    this.FullPathRadio.Text = this.srcpath.Replace("\\", @"\\");
                    this.FullPathNoExt.Text = this.srcpathNoExt.Replace("\\", @"\\");
                    this.FolderRadio.Text = this.srcFolder.Replace("\\", @"\\");
                    this.FileNameRadui.Text = this.srcFileName.Replace("\\", @"\\");
                    this.FileNameNoExtRadio.Text = this.srcFileNameNoExt.Replace("\\", @"\\");
                    this.ExtRadio.Text = this.srcExt.Replace("\\", @"\\");
                    return;
            }
            // Backslash doubling plus lower case; lowering does not touch backslashes, so doing it
            // before or after the replace gives the same text.
            if (bSep  && bDouble == false && bBig == false)
            {
                // フォルダ区切り文字を変換、文字はすべて小文字化
                if (bSmall)
                {
                    this.FullPathRadio.Text = this.srcpath != string.Empty ? this.srcpath.ToLower().Replace("\\", @"\\") : string.Empty;
                    this.FullPathNoExt.Text = this.srcpath != string.Empty ? this.srcpathNoExt.ToLower().Replace("\\", @"\\") : string.Empty;
                    this.FolderRadio.Text = this.srcpath != string.Empty ? this.srcFolder.ToLower().Replace("\\", @"\\") : string.Empty;
                    this.FileNameRadui.Text = this.srcpath != string.Empty ? this.srcFileName.ToLower().Replace("\\", @"\\") : string.Empty;
                    this.FileNameNoExtRadio.Text = this.srcpath != string.Empty ? this.srcFileNameNoExt.Replace("\\", @"\\").ToLower() : string.Empty;
                    this.ExtRadio.Text = this.srcpath != string.Empty ? this.srcExt.ToLower().Replace("\\", @"\\") : string.Empty;
                    return;
                }
            }
            // Backslash doubling plus upper case.
            if (bSep  && bDouble == false)
            {
                // フォルダ区切り文字を変換、文字はすべて大文字化
                if (bBig && bSmall == false)
                {
                    this.FullPathRadio.Text = this.srcpath != string.Empty ? this.srcpath.ToUpper().Replace("\\", @"\\") : string.Empty;
                    this.FullPathNoExt.Text = this.srcpath != string.Empty ? this.srcpathNoExt.ToUpper().Replace("\\", @"\\") : string.Empty;
                    this.FolderRadio.Text = this.srcpath != string.Empty ? this.srcFolder.ToUpper().Replace("\\", @"\\") : string.Empty;
                    this.FileNameRadui.Text = this.srcpath != string.Empty ? this.srcFileName.ToUpper().Replace("\\", @"\\") : string.Empty;
                    this.FileNameNoExtRadio.Text = this.srcpath != string.Empty ? this.srcFileNameNoExt.ToUpper().Replace("\\", @"\\") : string.Empty;
                    this.ExtRadio.Text = this.srcpath != string.Empty ? this.srcExt.ToUpper().Replace("\\", @"\\") : string.Empty;
                    return;
                }
            }
            // Backslash doubling inside quotes, e.g. "C:\\work\\a.TXT".
            if (bSep)
            {
                // フォルダ区切り文字を変換、文字をダブルクォーテーションで囲む
                if (bDouble && bBig == false && bSmall==false)
                {
                    this.FullPathRadio.Text = "\"" + this.srcpath.Replace("\\", @"\\") + "\"";
                    this.FullPathNoExt.Text = "\"" + this.srcpathNoExt.Replace("\\", @"\\") + "\"";
                    this.FolderRadio.Text = "\"" + this.srcFolder.Replace("\\", @"\\") + "\"";
                    this.FileNameRadui.Text = "\"" + this.srcFileName.Replace("\\", @"\\") + "\"";
                    this.FileNameNoExtRadio.Text = "\"" + this.srcFileNameNoExt.Replace("\\", @"\\") + "\"";
                    this.ExtRadio.Text = "\"" + this.srcExt.Replace("\\", @"\\") + "\"";
                    return;
                }
            }
            // Backslash doubling, quotes and lower case, e.g. "c:\\work\\a.txt".
            if (bSep)
            {
                // フォルダ区切り文字を変換、文字をダブルクォーテーションで囲む・すべて小文字
                if (bDouble && bBig == false)
                {
                    if (bSmall)
                    {
                        this.FullPathRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcpath.ToLower().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FullPathNoExt.Text = "\"" + (this.srcpath != string.Empty ? this.srcpathNoExt.ToLower().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FolderRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcFolder.ToLower().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FileNameRadui.Text = "\"" + (this.srcpath != string.Empty ? this.srcFileName.ToLower().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FileNameNoExtRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcFileNameNoExt.Replace("\\", @"\\").ToLower() : string.Empty) + "\"";
                        this.ExtRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcExt.ToLower().Replace("\\", @"\\") : string.Empty) + "\"";
                        return;
                    }
                }
            }
            // All of doubling, quotes and upper case; being the last case tested, it needs no
            // return after it.
            if (bSep)
            {
                // フォルダ区切り文字を変換、文字をダブルクォーテーションで囲む・すべて大文字
                if (bDouble)
                {
                    if (bBig && bSmall == false)
                    {
                        this.FullPathRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcpath.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FullPathNoExt.Text = "\"" + (this.srcpath != string.Empty ? this.srcpathNoExt.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FolderRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcFolder.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FileNameRadui.Text = "\"" + (this.srcpath != string.Empty ? this.srcFileName.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.FileNameNoExtRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcFileNameNoExt.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                        this.ExtRadio.Text = "\"" + (this.srcpath != string.Empty ? this.srcExt.ToUpper().Replace("\\", @"\\") : string.Empty) + "\"";
                    }
                }
            }
        }

        /// <summary>
        /// 文字間区切り変換イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SepCheckBox_Clicked(object sender, EventArgs e)
        {
            // Shared by the separator and double-quote boxes through the designer wiring; they
            // need no extra state handling, so they only rebuild the captions from all four boxes.
            this.SetPathRadio(SepCheckBox.Checked, DoubleCheckBox.Checked, BigCheckBox.Checked, SmallCheckBox.Checked);
        }

        #endregion
    }
}
