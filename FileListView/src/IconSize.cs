/*
 * Icon-size choice dialog. The constructor fills SizeGroupBox with one radio button per entry of
 * SingleIcon.Sizes and then a final all-sizes option. Checked maps the selected button back to a
 * number from its position in the group.
 */
using System;
using System.Drawing;
using System.Drawing.IconLib;
using System.Windows.Forms;

namespace FileListView
{
    /// <summary>
    /// アイコン保存時のサイズ選択ダイアログ
    /// </summary>
    public partial class IconSize : Form
    {
        /// <summary>
        /// 1～14: SingleIcon の画像（Checked - 1 が番号）、15: すべてのサイズ
        /// </summary>
        public int Checked
        {
            get
            {
                // Controls keeps the AddRadio order, so the button at index i yields i + 1.
                for (int i = 0; i < SizeGroupBox.Controls.Count; i++)
                {
                    if (((RadioButton)SizeGroupBox.Controls[i]).Checked)
                    {
                        return i + 1;
                    }
                }
                return 15;
            }
        }

        public IconSize()
        {
            InitializeComponent();

            // SingleIcon.CreateFrom が作る順に並べ、最後に全サイズを置く
            int y = 20;
            foreach (int size in SingleIcon.Sizes)
            {
                AddRadio(size + " x " + size, ref y);
            }
            // Checking this button means some button is always checked when the dialog opens.
            AddRadio("すべてのサイズ（マルチアイコン）", ref y).Checked = true;
        }

        private RadioButton AddRadio(string text, ref int y)
        {
            RadioButton rb = new RadioButton();
            rb.Text = text;
            rb.Location = new Point(20, y);
            rb.Size = new Size(240, 20);
            SizeGroupBox.Controls.Add(rb);
            // Buttons are 20 high, so stepping 22 from 20 puts their tops at 20, 42 and 64, with a
            // 2-pixel gap.
            y += 22;
            return rb;
        }
    }
}
