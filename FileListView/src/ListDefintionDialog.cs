/*
 * Edits the list export settings. The constructor loads ListFormat and ListEncoding into the radio
 * buttons. ExecuteButton_Click writes the checked choices back, saves them and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace FileListView
{
    public partial class ListDefintionDialog : Form
    {
        public ListDefintionDialog()
        {
            InitializeComponent();

            // 保存値 (形式 0:XML 1:CSV、文字コード 0:UTF-8 1:UTF-16 2:Shift_JIS) を表示する
            if (Properties.Settings.Default.ListFormat == 1)
                CsvRadio.Checked = true;
            else
                XmlRadio.Checked = true;
            // Any stored value other than 1 or 2, including 0, shows UTF-8.
            if (Properties.Settings.Default.ListEncoding == 1)
                Utf16Radio.Checked = true;
            else if (Properties.Settings.Default.ListEncoding == 2)
                SjisRadio.Checked = true;
            else
                Utf8Radio.Checked = true;
        }

        /// <summary>
        /// 設定の保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteButton_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ListFormat = CsvRadio.Checked ? 1 : 0;
            Properties.Settings.Default.ListEncoding = Utf16Radio.Checked ? 1 : SjisRadio.Checked ? 2 : 0;
            Properties.Settings.Default.Save();
            // Set here because, unlike ReturnButton, ExecuteButton has no DialogResult in the
            // designer.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
