/*
 * Asks for a new file name. currentName fills the text box before ShowDialog, and changedName
 * reads it back afterwards, whichever of the designer's OK or Cancel buttons closed it.
 */
using System.Windows.Forms;

namespace FileListView
{
    public partial class Rename : Form
    {
        public Rename()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 変更前の名前 (入力欄の初期値)
        /// </summary>
        public string currentName
        {
            set { this.NameTextBox.Text = value; }
        }

        /// <summary>
        /// 変更後の名前
        /// </summary>
        public string changedName
        {
            get { return this.NameTextBox.Text; }
        }
    }
}
