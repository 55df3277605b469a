/*
 * Exercises the file operations behind the menus: delete, clearing read-only, zip and unzip, path
 * copy, drag and drop, and refresh. Each test starts the form on a fresh work folder from StartIn,
 * queues answers for confirmation, folder or custom dialogs before clicking, and then checks both
 * the disk and the list. Handlers that need event arguments, or must run without the menu's Popup
 * and Enabled check, are invoked directly with FormHarness.Call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FileListView.Tests
{
	public class FileJobTests
	{
		/// <summary>
		/// The caller owns and must dispose the harness; each file holds "text of " plus its name,
		/// which the preview and unzip checks compare against.
		/// </summary>
		static FormHarness StartIn(out string dir, params string[] files)
		{
			var h = FormHarness.Start();
			dir = h.MakeDir("work");
			foreach (string f in files) h.MakeFile("work/" + f, "text of " + f);
			h.ShowFolder(dir);
			return h;
		}

		[Fact]
		public void DeleteAsksThenRemovesTheFilesAndThePreview()
		{
			string dir;
			using (var h = StartIn(out dir, "a.txt", "b.txt", "c.txt"))
			{
				h.Select("a.txt");
				Assert.Equal("text of a.txt", h.Get<RichTextBox>("summaryBox").Text);

				// Each AnswerMessage is used by exactly one message box, so after No the file must
				// still be there.
				h.AnswerMessage(DialogResult.No);
				h.Click("menuDelete");
				Assert.True(File.Exists(Path.Combine(dir, "a.txt")));

				h.AnswerMessage(DialogResult.Yes);
				h.Click("menuDelete");
				Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
				Assert.Equal(new[] { "b.txt", "c.txt" }, h.ListNames().OrderBy(n => n));
				Assert.Equal("", h.Get<RichTextBox>("summaryBox").Text);

				// コンテキストメニューの削除
				h.Select("b.txt");
				h.AnswerMessage(DialogResult.Yes);
				h.Click("menuCDelete");
				Assert.False(File.Exists(Path.Combine(dir, "b.txt")));
				Assert.Equal(new[] { "c.txt" }, h.ListNames());

				// 選択なし
				h.Select();
				// Calling the handler directly skips the Enabled check that Click makes, so the
				// handler's own reply to an empty selection is what gets tested.
				h.Call("menuDelete_Click", null, EventArgs.Empty);
				Assert.Equal("ファイルが選択されていません。", h.Messages.Last());
			}
		}

		[Fact]
		public void ReadOnlyAttributeIsCleared()
		{
			string dir;
			using (var h = StartIn(out dir, "r.txt"))
			{
				string file = Path.Combine(dir, "r.txt");
				File.SetAttributes(file, FileAttributes.ReadOnly);
				// The attribute is changed behind the list's back, so menuUpdate re-reads the
				// folder; column 7 then shows * while the file is read-only and is empty once the
				// flag is cleared.
				h.Click("menuUpdate");
				Func<string> column = () => h.List.Items[0].SubItems[7].Text;
				Assert.Equal("*", column());

				h.Select("r.txt");
				h.Click("menuReadOff");
				Assert.Equal(0, (int)(File.GetAttributes(file) & FileAttributes.ReadOnly));
				Assert.Equal("", column());
			}
		}

		[Fact]
		public void ZipRoundTripsAndANonZipIsRefused()
		{
			string dir;
			using (var h = StartIn(out dir, "a.txt", "b.txt"))
			{
				string outDir = h.MakeDir("out");
				string unDir = h.MakeDir("un");
				h.Select("a.txt", "b.txt");
				h.AnswerFolder(outDir);
				h.Click("menuMakeZip");
				Assert.Contains("圧縮を終了しました。", h.Messages);
				// a.txt and b.txt go into a single archive named after a.txt, the first selected
				// name, which Select also focuses.
				Assert.True(File.Exists(Path.Combine(outDir, "a.zip")));

				h.ShowFolder(outDir);
				h.Select("a.zip");
				h.AnswerFolder(unDir);
				h.Click("menuUnZip");
				Assert.Contains("解凍を終了しました。", h.Messages);
				Assert.Equal("text of a.txt", File.ReadAllText(Path.Combine(unDir, "a.txt")));
				Assert.Equal("text of b.txt", File.ReadAllText(Path.Combine(unDir, "b.txt")));

				h.ShowFolder(dir);
				h.Select("a.txt");
				h.Call("menuUnZip_Click", null, EventArgs.Empty);
				Assert.Equal("選択されているファイルはzipファイルではありません。", h.Messages.Last());
			}
		}

		[Fact]
		public void PathCopyPutsEachFormOnTheClipboard()
		{
			string dir;
			using (var h = StartIn(out dir, "Doc.txt"))
			{
				h.Select("Doc.txt");
				string full = dir + "/Doc.txt";
				// The expected texts show what each check box does: BigCheckBox upper-cases,
				// SmallCheckBox lower-cases, DoubleCheckBox wraps the text in double quotes and
				// SepCheckBox doubles backslashes, which leaves a path made only of / unchanged.
				var cases = new[]
				{
					new { Radio = "FullPathRadio", Boxes = new string[0], Text = full },
					new { Radio = "FullPathNoExt", Boxes = new string[0], Text = dir + "/Doc" },
					new { Radio = "FolderRadio", Boxes = new string[0], Text = dir },
					new { Radio = "FileNameRadui", Boxes = new[] { "BigCheckBox" }, Text = "DOC.TXT" },
					new { Radio = "FileNameNoExtRadio", Boxes = new[] { "SmallCheckBox" }, Text = "doc" },
					new { Radio = "ExtRadio", Boxes = new[] { "DoubleCheckBox" }, Text = "\".txt\"" },
					new { Radio = "FullPathRadio", Boxes = new[] { "SepCheckBox" }, Text = full.Replace("\\", "\\\\") },
				};
				foreach (var c in cases)
				{
					h.AnswerForm<PathCopyDialog>(d =>
					{
						// Check boxes go through PerformClickLike so their Click handlers run;
						// setting Checked alone raises CheckedChanged but not Click.
						foreach (string box in c.Boxes) Control<CheckBox>(d, box).PerformClickLike();
						Control<RadioButton>(d, c.Radio).Checked = true;
						Control<Button>(d, "ExecuteButton").PerformClick();
					});
					h.Click("menuPathCopy");
					Assert.Equal(c.Text, Clipboard.GetText());
				}

				// 空のテキストは拒否される（拡張子なし）
				h.MakeFile("work/noext", "x");
				h.Click("menuUpdate");
				h.Select("noext");
				int before = h.Messages.Count;
				h.AnswerForm<PathCopyDialog>(d =>
				{
					Control<RadioButton>(d, "ExtRadio").Checked = true;
					Control<Button>(d, "ExecuteButton").PerformClick();
				}, DialogResult.Cancel);
				h.Click("menuPathCopy");
				Assert.Equal("空白データです", h.Messages.Skip(before).Single());
			}
		}

		static T Control<T>(Form f, string name) where T : Control
		{
			// Single throws when the name is missing or used twice, stricter than
			// DialogTests.Find, which takes the first match.
			return (T)f.Controls.Find(name, true).Single();
		}

		[Fact]
		public void DroppedFilesAreCopiedOrMovedInAndTextIsInserted()
		{
			string dir;
			using (var h = StartIn(out dir, "same.txt"))
			{
				string src = h.MakeDir("src");
				string c = h.MakeFile("src/c.txt", "c");
				string m = h.MakeFile("src/m.txt", "m");
				string same = h.MakeFile("src/same.txt", "new");

				Drop(h, 1, c);                 // 左ボタンだけ: コピー
				Drop(h, 4, m);                 // Shift: 移動
				Assert.True(File.Exists(c));
				Assert.False(File.Exists(m));
				Assert.Contains("c.txt", h.ListNames());
				Assert.Contains("m.txt", h.ListNames());

				h.AnswerMessage(DialogResult.Yes);
				Drop(h, 8, same);
				Assert.Equal("既にファイルが存在します。オーバーライトしますか？", h.Messages.Last());
				Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "same.txt")));

				// 上書きを承諾しても、移動元が消えていれば既存のファイルは残る
				h.AnswerMessage(DialogResult.Yes);
				Drop(h, 4, Path.Combine(h.Home, "gone", "same.txt"));
				Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "same.txt")));

				var box = h.Get<RichTextBox>("summaryBox");
				box.Text = "abcd";
				box.SelectionStart = 2;
				var text = new DataObject(DataFormats.Text, "XY");
				// Dropped text goes in at the caret: SelectionStart 2 in abcd puts XY between b
				// and c.
				h.Call("summaryBox_DragDrop", box, new DragEventArgs(text, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Assert.Equal("abXYcd", box.Text);
			}
		}

		/// <summary>
		/// Raises the two events of a real drag: DragEnter sees the key state with the button down
		/// and sets e.Effect, and the drop then gets the same data with that effect.
		/// </summary>
		static void Drop(FormHarness h, int keyState, params string[] files)
		{
			var data = new DataObject(DataFormats.FileDrop, files);
			var e = new DragEventArgs(data, keyState, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			h.Call("FileListView_DragEnter", h.List, e);
			// ドロップの時点ではマウスボタンは離れている
			h.Call("FileListView_DragDrop", h.List, new DragEventArgs(data, keyState & ~1, 0, 0, e.AllowedEffect, e.Effect));
			h.Pump();
		}

		[Fact]
		public void RefreshShowsAFileAddedSinceTheListing()
		{
			string dir;
			using (var h = StartIn(out dir, "a.txt"))
			{
				h.MakeFile("work/n9", new byte[9]);
				Assert.DoesNotContain("n9", h.ListNames());
				h.Click("menuUpdate");
				Assert.Contains("n9", h.ListNames());
			}
		}
	}

	static class CheckBoxExtensions
	{
		/// <summary>利用者のクリックと同じく OnClick を通す（Checked が反転し Click が起きる）</summary>
		public static void PerformClickLike(this CheckBox box)
		{
			// Control.OnClick is protected, hence reflection; Invoke dispatches virtually, so
			// CheckBox's override runs and flips Checked before raising Click.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
		}
	}
}
