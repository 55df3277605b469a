/*
 * Dialog for typing a new folder name; after OK the caller reads sFolderName, the text box content
 * exactly as typed.
 */
using System.Windows.Forms;

namespace FileListView
{
    public partial class GetFolderName : Form
    {
        public GetFolderName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 入力されたフォルダー名
        /// </summary>
        public string sFolderName
        {
            get { return this.NameTextBox.Text; }
        }
    }
}
