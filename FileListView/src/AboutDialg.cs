/*
 * Shows the about box and fills its version label from the application's product version, cut to
 * Major.Minor.Build.
 */
using System;
using System.Windows.Forms;

namespace FileListView
{
    public partial class AboutDialg : Form
    {
        public AboutDialg()
        {
            InitializeComponent();

            // Form1 の下部と同じ表記 (Major.Minor.Build)
            Version v = new Version(Application.ProductVersion);
            this.VersionLabel.Text = "Ver." + v.Major + "." + v.Minor + "." + v.Build;
        }
    }
}
