/*
 * Runs the form's file commands (copy, move, trash, special folders, shortcut, command window,
 * open) against real files under the harness home, and checks the results on disk, in the list and
 * in message boxes. The trash is .local/share/Trash in that home, with files and info subfolders.
 * FakeOnPath replaces external programs with a shell script placed first on PATH that logs its
 * working folder and first argument, so each launch can be verified after PumpUntil. Tests that
 * change PATH or XDG_DESKTOP_DIR restore them in finally. The last test calls API.SHFileOperation
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MyLib.Win32;
using Xunit;

namespace FileListView.Tests
{
	/// <summary>シェルの代役を通る Form1 の仕事：コピー・移動・ゴミ箱・名前変更・特殊フォルダー・ショートカット・コマンド・関連付けで開く</summary>
	public class ShellTests
	{
		/// <summary>
		/// Returns a path inside the home's trash; sub is "files" or "info".
		/// </summary>
		static string Trash(FormHarness h, string sub)
		{
			return Path.Combine(h.Home, ".local/share/Trash", sub);
		}

		// PATH の先頭に置く偽のプログラム：作業フォルダーと引数を log に書く
		static string FakeOnPath(FormHarness h, string name)
		{
			string log = Path.Combine(h.Home, name + ".log");
			// The script writes "$(pwd) $1" to the log, so the log holds the working folder, a
			// space, then the first argument.
			string prog = h.MakeFile("fakebin/" + name, "#!/bin/sh\necho \"$(pwd) $1\" > '" + log + "'\n");
			// chmod must finish before the program can be launched, hence WaitForExit.
			System.Diagnostics.Process.Start("chmod", "+x " + prog).WaitForExit();
			// Putting fakebin first makes it win over any real program of the same name. The
			// caller must restore PATH afterwards.
			Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(prog) + ":" + Environment.GetEnvironmentVariable("PATH"));
			return log;
		}

		[Fact]
		public void CopyAndMoveToAnotherFolder()
		{
			using var h = FormHarness.Start();
			string src = h.MakeDir("src"), dst = h.MakeDir("dst");
			h.MakeFile("src/a.txt", "A");
			h.MakeFile("src/b.txt", "B");
			h.ShowFolder(src);

			h.Select("a.txt");
			// dst is queued as the folder dialog's answer before each command.
			h.AnswerFolder(dst);
			h.Click("menuCCopy");
			Assert.Equal("A", File.ReadAllText(Path.Combine(dst, "a.txt")));
			Assert.True(File.Exists(Path.Combine(src, "a.txt")));
			Assert.Contains("コピーしました。", h.Messages);

			h.Select("b.txt");
			h.AnswerFolder(dst);
			h.Click("menuCMove");
			Assert.Equal("B", File.ReadAllText(Path.Combine(dst, "b.txt")));
			Assert.False(File.Exists(Path.Combine(src, "b.txt")));
			// After the move, only a.txt is left in the listed source folder.
			Assert.Equal(new[] { "a.txt" }, h.ListNames());

			// 同名がある先へのコピーは失敗として知らせる
			h.Select("a.txt");
			h.AnswerFolder(dst);
			h.Click("menuCCopy");
			Assert.Contains("コピーできません。", h.Messages);
		}

		[Fact]
		public void TrashListAndEmptyRecycleBin()
		{
			using var h = FormHarness.Start();
			string src = h.MakeDir("src");
			h.MakeFile("src/a b.txt", "1");
			h.ShowFolder(src);
			h.Select("a b.txt");
			h.Click("menuTrash");
			h.MakeFile("src/a b.txt", "2");
			// A new file with the same name is made and the list reloaded, so it can be selected
			// and trashed as well.
			h.Call("UpdateListView");
			h.Select("a b.txt");
			h.Click("menuTrash");

			Assert.Empty(h.ListNames());
			Assert.Equal(2, h.Messages.Count(m => m == "ゴミ箱へ移動しました。"));
			// 同名は別名で入り、info が元のパスを持つ
			Assert.Equal("2", File.ReadAllText(Path.Combine(Trash(h, "files"), "a b.2.txt")));
			// The second file is stored as "a b.2.txt", and its trashinfo records the original
			// path with the space written as %20.
			Assert.Contains("Path=" + src + "/a%20b.txt", File.ReadAllText(Path.Combine(Trash(h, "info"), "a b.2.txt.trashinfo")));

			h.SelectNode(n => n.Text == "ゴミ箱");
			// The trash node lists both items under their original names, so the name appears
			// twice.
			Assert.Equal(new[] { "a b.txt", "a b.txt" }, h.ListNames());

			// Yes is queued for the confirmation, which states the count of 2 files.
			h.AnswerMessage(DialogResult.Yes);
			h.Click("menuEmptyRecycleBin");
			Assert.Contains("2個のファイルがあります。すべてのゴミ箱を空にしますがよろしいですか？", h.Messages);
			Assert.Empty(Directory.GetFileSystemEntries(Trash(h, "files")));
			Assert.Empty(Directory.GetFileSystemEntries(Trash(h, "info")));
			Assert.Empty(h.ListNames());
		}

		[Fact]
		public void ControlPanelListsCplFilesOfSystem32()
		{
			using var h = FormHarness.Start();
			// Only .cpl files under .local/share/System32 are listed; shell32.dll is there to show
			// other files are left out.
			h.MakeFile(".local/share/System32/main.cpl", "x");
			h.MakeFile(".local/share/System32/shell32.dll", "x");

			h.SelectNode(n => n.Text == "コントロール パネル");
			Assert.Equal(new[] { "main.cpl" }, h.ListNames());
			h.Click("menuItemFixedControlPanel");
			// menuItemFixedControlPanel must give the same single item.
			Assert.Equal(new[] { "main.cpl" }, h.ListNames());
		}

		[Fact]
		public void DesktopShortcutHoldsItsTarget()
		{
			using var h = FormHarness.Start();
			string desktop = h.MakeDir("Desktop");
			// The desktop folder comes from XDG_DESKTOP_DIR, so the old value is saved here and
			// put back in finally.
			string old = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
			try
			{
				string src = h.MakeDir("src");
				string target = h.MakeFile("src/a.txt", "A");
				h.ShowFolder(src);
				h.Select("a.txt");
				h.Click("menuMakeShortCut");

				byte[] lnk = File.ReadAllBytes(Path.Combine(desktop, "a.txtへのショートカット.lnk"));
				// The first int and the hotkey word at 0x40 are compared as raw little-endian
				// values.
				Assert.Equal(0x4C, BitConverter.ToInt32(lnk, 0));
				Assert.Equal(0x0346, BitConverter.ToInt16(lnk, 0x40));  // CTRL+SHIFT+F
				// Everything after the first 0x4C bytes is read as UTF-16 text, which must contain
				// both the target path and the desktop path.
				string text = Encoding.Unicode.GetString(lnk, 0x4C, lnk.Length - 0x4C);
				Assert.Contains(target, text);
				Assert.Contains(desktop, text);
				Assert.Contains("ショートカットを作成しました。", h.Messages);
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", old);
			}
		}

		[Fact]
		public void CommandPromptStartsInTheFolder()
		{
			using var h = FormHarness.Start();
			string path = Environment.GetEnvironmentVariable("PATH");
			try
			{
				string log = FakeOnPath(h, "cmd.exe");
				string src = h.MakeDir("src");
				h.ShowFolder(src);
				h.Click("menuDispComWindow");
				// The program runs as a separate process, so PumpUntil keeps the message loop
				// going until the log has content.
				Assert.True(h.PumpUntil(() => File.Exists(log) && File.ReadAllText(log) != ""));
				// No argument is passed, so the log is the working folder plus a trailing space;
				// trimmed, it equals the shown folder.
				Assert.Equal(src, File.ReadAllText(log).Trim());
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		[Fact]
		public void OpenWithAssociatedApplication()
		{
			using var h = FormHarness.Start();
			string path = Environment.GetEnvironmentVariable("PATH");
			try
			{
				string log = FakeOnPath(h, "xdg-open");
				string src = h.MakeDir("src");
				string doc = h.MakeFile("src/a.docx", "D");
				h.MakeFile("src/b.txt", "B");
				h.ShowFolder(src);

				h.Select("a.docx");
				// A double-click is simulated by calling the handler directly while a.docx is
				// selected.
				h.Call("FileListView_DoubleClick", null, EventArgs.Empty);
				Assert.True(h.PumpUntil(() => File.Exists(log) && File.ReadAllText(log) != ""));
				// The last space-separated field of the log is the argument. Backslashes become
				// slashes and the path is made full before comparing it with doc.
				Assert.Equal(doc, Path.GetFullPath(File.ReadAllText(log).Trim().Split(' ').Last().Replace('\\', '/')));

				// The log is deleted so the next PumpUntil waits for the second launch instead of
				// seeing the first.
				File.Delete(log);
				h.Select("b.txt");
				h.Click("menuCOpen");
				Assert.True(h.PumpUntil(() => File.Exists(log) && File.ReadAllText(log) != ""));
				Assert.EndsWith("b.txt", File.ReadAllText(log).Trim());
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		[Fact]
		public void FileOperationReadsNulSeparatedListsUpToTheDoubleNul()
		{
			// This test works in its own temp folder, without the harness.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string src = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName, dst = Directory.CreateDirectory(Path.Combine(dir, "dst")).FullName;
			foreach (string n in new[] { "a", "b", "c" }) File.WriteAllText(Path.Combine(src, n), n);

			// pFrom lists a and b, ended by a double NUL, then c after it. c must be ignored
			// because the list ends at the first double NUL. The paths use backslash separators.
			var op = new SHFILEOPSTRUCT { wFunc = FOFunc.FO_COPY, pFrom = src + "\\a\0" + src + "\\b\0\0" + src + "\\c\0\0", pTo = dst + "\0\0" };
			Assert.Equal(0, API.SHFileOperation(ref op));
			Assert.Equal(new[] { "a", "b" }, Directory.GetFiles(dst).Select(Path.GetFileName).OrderBy(n => n));

			op = new SHFILEOPSTRUCT { wFunc = FOFunc.FO_MOVE, pFrom = src + "\\missing\0\0", pTo = dst + "\0\0" };
			// A missing source must give a nonzero result.
			Assert.NotEqual(0, API.SHFileOperation(ref op));
			Directory.Delete(dir, true);
		}
	}
}
