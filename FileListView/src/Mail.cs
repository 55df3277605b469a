/*
 * Lets the user write a mail with attached files and send it over SMTP. The server and sender
 * address come from the current user's registry key Software\FileListView\Define. The attach
 * property fills the list box, and the send reads its attachments from that box. SendButton_Click
 * reads SERVER and ADDRESS through GetDefine at each click, so values changed through the two
 * registration buttons apply to the next send. A successful send closes the form with
 * DialogResult.OK, and any failure keeps it open.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FileListView
{
    public partial class Mail : Form
    {
        /// <summary>
        /// The setter keeps this unchanged, so the getter returns the original comma-joined string
        /// rather than what the list box holds.
        /// </summary>
        string attachFiles = string.Empty;

        public Mail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 添付ファイル (フルパスのカンマ区切り)
        /// </summary>
        public string attach
        {
            get { return attachFiles; }
            // The value is split on every comma with no trimming, so "a.txt, b.txt" gives a second
            // entry with a leading space. Split is called on value, so it must not be null.
            set
            {
                attachFiles = value;
                AttachListBox.Items.Clear();
                AttachListBox.Items.AddRange(value.Split(','));
            }
        }

        /// <summary>
        /// MailServer が登録した値 (SERVER / ADDRESS) を読む
        /// </summary>
        private static string GetDefine(string name)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\FileListView\Define");
            // A missing key or missing value gives an empty string rather than null, and that is
            // what the callers test for.
            return rk == null ? string.Empty : (string)rk.GetValue(name, string.Empty);
        }

        /// <summary>
        /// 送信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendButton_Click(object sender, EventArgs e)
        {
            string server = GetDefine("SERVER");
            if (server == string.Empty)
            {
                MessageBox.Show("メールサーバーが設定されていません。");
                return;
            }
            if (ToTextBox.Text == string.Empty)
            {
                MessageBox.Show("宛先が入力されていません。");
                ToTextBox.Focus();
                return;
            }
            try
            {
                // The To text is passed as typed, and MailMessage accepts several addresses
                // separated by commas. An empty ADDRESS makes this constructor throw, which lands
                // in the catch below. Disposing the message at the end of the using also releases
                // the attachment files it opened.
                using (MailMessage msg = new MailMessage(GetDefine("ADDRESS"), ToTextBox.Text, SubjectTextBox.Text, BodyTextBox.Text))
                {
                    foreach (object file in AttachListBox.Items)
                    {
                        msg.Attachments.Add(new Attachment((string)file));
                    }
                    new SmtpClient(server).Send(msg);
                }
            }
            catch (Exception ex)
            {
                // Errors from building or sending, such as an attachment file that does not exist,
                // only show their message. Returning here leaves the form open with its input
                // intact.
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("送信しました。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// メールサーバーの登録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerButton_Click(object sender, EventArgs e)
        {
            MailServer ms = new MailServer(0);
            // The stored value becomes the starting text. The dialog's result is not read, because
            // each send reads the registry again.
            ms.name = GetDefine("SERVER");
            ms.ShowDialog();
        }

        /// <summary>
        /// 送信者アドレスの登録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddressButton_Click(object sender, EventArgs e)
        {
            MailServer ms = new MailServer(1);
            ms.caption = "送信者アドレスの登録";
            ms.title = "送信者のメールアドレスを入力してください。";
            ms.name = GetDefine("ADDRESS");
            ms.ShowDialog();
        }
    }
}
