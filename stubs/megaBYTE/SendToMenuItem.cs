// Stands in for the megaBYTE "Send to" menu control (a MenuItem that lists the shell's SendTo
// folder). Here the sub-items are the entries of the user's SendTo folder on this machine, and
// the chosen entry gets the file: a folder a copy, a program is started with it.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace megaBYTE
{
    /// <summary>Click の引数。受け手が送るファイルを FileName に入れる。</summary>
    public class SendToClickEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }

    public class SendToMenuItem : MenuItem
    {
        // アイコン表示の有無 (ここでは描かない)
        public bool EnableBitmap { get; set; }

        public SendToMenuItem()
        {
            // Mono では SpecialFolder.SendTo が空なので Windows と同じ場所を ApplicationData の下に取る
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
            if (folder == "")
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "SendTo");
            if (!Directory.Exists(folder))
                return;
            foreach (string entry in Directory.GetFileSystemEntries(folder))
            {
                string name = Directory.Exists(entry) ? Path.GetFileName(entry) : Path.GetFileNameWithoutExtension(entry);
                MenuItems.Add(name, delegate { Send(entry); });
            }
        }

        private void Send(string entry)
        {
            SendToClickEventArgs e = new SendToClickEventArgs();
            OnClick(e);
            if (e.FileName == null)
                return;
            string file = e.FileName.Replace('\\', Path.DirectorySeparatorChar);
            if (Directory.Exists(entry))
                File.Copy(file, Path.Combine(entry, Path.GetFileName(file)), true);
            else
                Process.Start(entry, "\"" + file + "\"");
        }
    }
}
