/*
 * Drives the program through its dialogs end to end: each test starts a fresh FormHarness, queues
 * answers for the dialogs it expects, clicks a menu item and checks the files, settings or
 * messages that result. Answers are taken in the order the dialogs open, so each one must be
 * queued before the click that opens its dialog. The mail tests also run a one-message SMTP
 * receiver on loopback port 25 and clear the program's registry key before and after, so they
 * start without saved mail settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FileListView.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Searches the form's whole control tree and takes the first match; an unknown name throws
		/// IndexOutOfRangeException instead of giving null.
		/// </summary>
		static Control Find(Form f, string name)
		{
			return f.Controls.Find(name, true)[0];
		}

		static void Press(Form f, string button)
		{
			((Button)Find(f, button)).PerformClick();
		}

		[Fact]
		public void AboutShowsVersion()
		{
			using var h = FormHarness.Start();
			string version = null;
			// The label is read inside the answer while the dialog is still open; Click returns
			// only after the modal dialog has been answered and closed, so version is set by the
			// time it is checked.
			h.AnswerForm<AboutDialg>(d => version = Find(d, "VersionLabel").Text);
			h.Click("menuAbout");
			Assert.StartsWith("Ver.", version);
		}

		[Fact]
		public void RenameReplacesTheName()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("r");
			h.MakeFile("r/a.txt", "a");
			h.ShowFolder(dir);
			h.Select("a.txt");
			string shown = null;
			h.AnswerForm<Rename>(r => { shown = Find(r, "NameTextBox").Text; Find(r, "NameTextBox").Text = "b.txt"; });
			h.Click("menuRename");
			h.Pump();
			Assert.Equal("a.txt", shown);
			Assert.Contains("b.txt", h.ListNames());
			Assert.DoesNotContain("a.txt", h.ListNames());
		}

		[Fact]
		public void ListsFollowTheChosenFormatAndEncoding()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("l");
			h.MakeFile("l/a.txt", "a");
			var zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
			// The archive is written in Home and only then moved into the folder, so it never
			// packs itself and holds only a.txt.
			zip.CreateZip(Path.Combine(h.Home, "l.zip"), dir, false, null);
			File.Move(Path.Combine(h.Home, "l.zip"), Path.Combine(dir, "z.zip"));
			h.ShowFolder(dir);

			// CSV / UTF-16 でファイルリスト
			h.AnswerForm<ListDefintionDialog>(d =>
			{
				((RadioButton)Find(d, "CsvRadio")).Checked = true;
				((RadioButton)Find(d, "Utf16Radio")).Checked = true;
				Press(d, "ExecuteButton");
			});
			h.Click("menuListFormat");
			string csv = Path.Combine(h.Home, "list.csv");
			h.AnswerFile(csv);
			h.Click("menuFileList");
			byte[] bytes = File.ReadAllBytes(csv);
			// FF FE is the UTF-16 little-endian byte order mark, so the list must start with a BOM
			// in the chosen encoding.
			Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
			string text = Encoding.Unicode.GetString(bytes);
			Assert.Contains("フォルダー内のファイル名,サイズ", text);
			Assert.Contains("a.txt,1,", text);

			// 保存値が表示され、XML / Shift_JIS で Zip書庫リスト
			bool shownSaved = false;
			h.AnswerForm<ListDefintionDialog>(d =>
			{
				shownSaved = ((RadioButton)Find(d, "CsvRadio")).Checked && ((RadioButton)Find(d, "Utf16Radio")).Checked;
				((RadioButton)Find(d, "XmlRadio")).Checked = true;
				((RadioButton)Find(d, "SjisRadio")).Checked = true;
				Press(d, "ExecuteButton");
			});
			h.Click("menuListFormat");
			Assert.True(shownSaved);
			Assert.Equal(0, FormHarness.Setting("ListFormat"));
			Assert.Equal(2, FormHarness.Setting("ListEncoding"));
			h.Select("z.zip");
			string xml = Path.Combine(h.Home, "zip.xml");
			h.AnswerFile(xml);
			h.Click("menuZipList");
			// Decoding as Shift_JIS makes the Japanese element name match only if the list was
			// really written in that encoding, as its declaration says.
			text = Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(xml));
			Assert.Contains("encoding=\"shift_jis\"", text);
			Assert.Contains("<ZIP書庫内ファイル名>a.txt</ZIP書庫内ファイル名>", text);
		}

		/// <summary>SMTP を話す受け口。受け取った一通 (コマンドと DATA) を返す</summary>
		static Task<string> SmtpSink(TcpListener listener)
		{
			// Serves exactly one connection on a worker thread and returns everything the client
			// sent, commands and message body alike, once QUIT arrives or the client closes the
			// stream; a 10 second receive timeout turns a stalled client into a faulted task.
			return Task.Run(() =>
			{
				var got = new StringBuilder();
				using (TcpClient c = listener.AcceptTcpClient())
				{
					c.ReceiveTimeout = 10000;
					var r = new StreamReader(c.GetStream());
					var w = new StreamWriter(c.GetStream()) { NewLine = "\r\n", AutoFlush = true };
					w.WriteLine("220 sink");
					bool data = false;
					// AppendLine runs as the loop's step, after the reply is written; break skips
					// the step, so the QUIT line itself is never recorded.
					for (string line; (line = r.ReadLine()) != null; got.AppendLine(line))
					{
						// Between DATA and the lone dot every line is only recorded; outside it,
						// DATA and QUIT get their own replies and any other command is accepted
						// with 250.
						if (data) { if (line == ".") { data = false; w.WriteLine("250 ok"); } }
						else if (line == "DATA") { data = true; w.WriteLine("354 go"); }
						else if (line == "QUIT") { w.WriteLine("221 bye"); break; }
						else w.WriteLine("250 ok");
					}
				}
				return got.ToString();
			});
		}

		/// <summary>Mail を開いたら、入力して押す (ダイアログの外で押すので入れ子のダイアログにも答えられる)</summary>
		static void OnMail(FormHarness h, Action<Mail> act)
		{
			// DialogResult.None means setting the result does not close Mail, so the dialog stays
			// open until a button pressed in act, or act itself, ends it.
			h.AnswerForm<Mail>(m => m.BeginInvoke((Action)(() => act(m))), DialogResult.None);
		}

		[Fact]
		public void MailSendsTheFilesToTheServer()
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\FileListView", false);
			var listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			try
			{
				using var h = FormHarness.Start();
				string dir = h.MakeDir("mail");
				h.MakeFile("mail/a.txt", "hello");
				h.MakeFile("mail/b.txt", "world");
				h.ShowFolder(dir);
				h.Select("a.txt", "b.txt");
				Task<string> sink = SmtpSink(listener);
				OnMail(h, m =>
				{
					Find(m, "ToTextBox").Text = "you@example.com";
					Find(m, "SubjectTextBox").Text = "files";
					Press(m, "ServerButton");
					Press(m, "AddressButton");
					Press(m, "SendButton");
				});
				// ServerButton opens the first MailServer dialog, which gets the host, and
				// AddressButton the second, which gets the sender address; both answers use the
				// same field and are matched in that order.
				h.AnswerForm<MailServer>(s => { s.name = "localhost"; Press(s, "button1"); });
				h.AnswerForm<MailServer>(s => { s.name = "me@example.com"; Press(s, "button1"); });
				h.Click("menuSendMail");
				Assert.True(sink.Wait(10000));
				string mail = sink.Result;
				Assert.Contains("MAIL FROM:<me@example.com>", mail);
				Assert.Contains("RCPT TO:<you@example.com>", mail);
				Assert.Contains("filename=a.txt", mail);
				Assert.Contains("filename=b.txt", mail);
				Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("world")), mail);
				Assert.Contains("送信しました。", h.Messages);
			}
			finally
			{
				listener.Stop();
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\FileListView", false);
			}
		}

		[Fact]
		public void MailWithoutServerSaysSo()
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\FileListView", false);
			using var h = FormHarness.Start();
			string dir = h.MakeDir("mail");
			h.MakeFile("mail/a.txt", "hello");
			h.ShowFolder(dir);
			h.Select("a.txt");
			OnMail(h, m =>
			{
				Find(m, "ToTextBox").Text = "you@example.com";
				Press(m, "SendButton");
				// Mail was opened with DialogResult.None, so it has to be closed explicitly once
				// the missing-server message has been shown.
				m.DialogResult = DialogResult.Cancel;
			});
			h.Click("menuSendMail");
			Assert.Contains("メールサーバーが設定されていません。", h.Messages);
		}

		[Fact]
		public void SendToCopiesIntoAFolderAndStartsAProgram()
		{
			using var h = FormHarness.Start();
			string sendTo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "SendTo");
			string dest = Directory.CreateDirectory(Path.Combine(sendTo, "送り先")).FullName;
			string got = Path.Combine(h.Home, "got.txt");
			File.WriteAllText(Path.Combine(sendTo, "prog.sh"), "#!/bin/sh\necho \"$1\" > '" + got + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(sendTo, "prog.sh") + "'").WaitForExit();
			// Restarting lets the SendTo menu be built by a form started after the folder and
			// script exist; each becomes an item named by its file name without extension.
			h.Restart();
			string dir = h.MakeDir("s");
			string file = h.MakeFile("s/a.txt", "a");
			h.ShowFolder(dir);
			h.Select("a.txt");
			MenuItem.MenuItemCollection items = h.Get<megaBYTE.SendToMenuItem>("menuSendTo").MenuItems;
			items.Cast<MenuItem>().Single(m => m.Text == "送り先").PerformClick();
			Assert.Equal("a", File.ReadAllText(Path.Combine(dest, "a.txt")));
			items.Cast<MenuItem>().Single(m => m.Text == "prog").PerformClick();
			// The script runs as its own process, so the test keeps pumping until it has written
			// the path it received as $1.
			Assert.True(h.PumpUntil(() => File.Exists(got) && File.ReadAllText(got) != ""));
			Assert.Equal(file, File.ReadAllText(got).Trim());
		}
	}
}
