/*
 * Checks the folder tree and the file list together. Showing a folder fills the list and its
 * header, and columns sort on click. The tree reloads while keeping its selection, the folder
 * context menu makes and deletes folders, and files removed on disk drop out of the list.
 * SelectedPath reads the path from the ShellItem stored in the selected node's Tag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FileListView.Tests
{
	/// <summary>フォルダーツリーの仕事：フォルダーの一覧・列のソート・ノードの更新・フォルダーメニュー・他所での削除</summary>
	public class TreeTests
	{
		static string SelectedPath(FormHarness h)
		{
			// Assumes a node is selected and that its Tag is an ExplorerTreeView.ShellItem;
			// otherwise this throws.
			return ((ExplorerTreeView.ShellItem)h.Tree.SelectedNode.Tag).GetPath();
		}

		[Fact]
		public void FolderListsItsFilesWithColumnsAndSortsByColumn()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("work");
			h.MakeDir("work/sub");
			string big = h.MakeFile("work/a.txt", "0123456789");
			h.MakeFile("work/b.txt", "012345678");
			File.SetAttributes(big, FileAttributes.ReadOnly);
			// SetLength reserves 3L << 30 = 3,221,225,472 bytes without writing data, which is
			// beyond int.MaxValue.
			using (var huge = File.Create(Path.Combine(dir, "0.bin"))) huge.SetLength(3L << 30);  // 2 GB を超える
			h.MakeFile("other/c.txt", "c");

			// The other folder is shown first to prove that the later listing replaces it rather
			// than adding to it.
			h.ShowFolder(Path.Combine(h.Home, "other"));
			Assert.Equal(new[] { "c.txt" }, h.ListNames());
			h.ShowFolder(dir);
			Assert.Equal("ファイル一覧（" + dir + "）", h.Get<TextBox>("FileHeadTextBox").Text);
			// Only files are listed; the sub folder is not.
			Assert.Equal(new[] { "0.bin", "a.txt", "b.txt" }, h.ListNames().OrderBy(n => n));

			ListViewItem a = h.List.Items.Cast<ListViewItem>().First(i => i.Text == "a.txt");
			// Each row has 12 sub items: index 1 is the size in bytes, 3 the last write date, and
			// 7 a star for read-only.
			Assert.Equal(12, a.SubItems.Count);
			Assert.Equal("10", a.SubItems[1].Text);
			Assert.Equal(File.GetLastWriteTime(big).ToShortDateString(), a.SubItems[3].Text);
			Assert.Equal("*", a.SubItems[7].Text);  // 読取専用

			// サイズは数値で比べる（"10" > "9"）
			h.Call("FileListView_ColumnClick", null, new ColumnClickEventArgs(1));
			Assert.Equal(new[] { "b.txt", "a.txt", "0.bin" }, h.ListNames());
			// Column 0 sorts by name again.
			h.Call("FileListView_ColumnClick", null, new ColumnClickEventArgs(0));
			Assert.Equal(new[] { "0.bin", "a.txt", "b.txt" }, h.ListNames());
		}

		[Fact]
		public void NodeUpdateReloadsTheTreeAndKeepsTheSelection()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("work");
			h.ShowFolder(dir);
			h.MakeDir("work/new");
			h.MakeFile("work/n.txt", "n");

			// The new folder and file were made after the folder was shown, so only the update can
			// reveal them.
			h.Click("menuNodeUpdate");
			Assert.Equal(dir, SelectedPath(h));
			Assert.Equal(new[] { "n.txt" }, h.ListNames());
			// Expand loads the child nodes, so the new folder must appear among them.
			h.Tree.SelectedNode.Expand();
			Assert.Equal(new[] { "new" }, h.Tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
		}

		[Fact]
		public void FolderMenuMakesAndDeletesFolders()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("work");
			h.MakeFile("work/w.txt", "w");
			h.ShowFolder(dir);

			// 右クリックでノードが選ばれ、フォルダーメニューが付く
			TreeNode parent = h.Tree.SelectedNode.Parent;
			Rectangle b = parent.Bounds;
			// OnMouseDown is protected, so reflection raises a right click 2 pixels inside the
			// parent node's bounds.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(h.Tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0) });
			Assert.Same(parent, h.Tree.SelectedNode);
			Assert.Same(h.Get<ContextMenu>("contextMenu2"), h.Get<ExplorerTreeView.ExplorerTreeView>("FolderTreeView").ContextMenu);
			// The right click moved the selection to the parent, so the work folder is shown
			// again.
			h.ShowFolder(dir);

			// When the GetFolderName dialog opens, its NameTextBox is filled with "made".
			h.AnswerForm<GetFolderName>(f => f.Controls.Find("NameTextBox", true)[0].Text = "made");
			h.Click("menuMakeFolder");
			string made = Path.Combine(dir, "made");
			Assert.True(Directory.Exists(made));
			// The folder is created under the selected folder, and the selection stays on that
			// folder.
			Assert.Equal(dir, SelectedPath(h));
			h.Tree.SelectedNode.Expand();
			Assert.Contains("made", h.Tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));

			h.MakeFile("work/made/x.txt", "x");
			h.ShowFolder(made);
			Assert.Equal(new[] { "x.txt" }, h.ListNames());
			// No must keep the folder. Yes deletes it even though it holds x.txt, and the
			// selection returns to the parent.
			h.AnswerMessage(DialogResult.No);
			h.Click("menuDeleteFolder");
			Assert.True(Directory.Exists(made));

			h.AnswerMessage(DialogResult.Yes);
			h.Click("menuDeleteFolder");
			Assert.False(Directory.Exists(made));
			Assert.Equal(dir, SelectedPath(h));
			Assert.Equal(new[] { "w.txt" }, h.ListNames());
		}

		[Fact]
		public void FileDeletedElsewhereLeavesTheList()
		{
			using var h = FormHarness.Start();
			string dir = h.MakeDir("work");
			string a = h.MakeFile("work/a.txt", "a");
			h.MakeFile("work/b.txt", "b");
			h.ShowFolder(dir);
			Assert.Equal(2, h.ListNames().Length);

			File.Delete(a);
			// The removal shows up only after messages are processed, so the test pumps until
			// a.txt leaves the list.
			Assert.True(h.PumpUntil(() => !h.ListNames().Contains("a.txt")));
			Assert.Equal(new[] { "b.txt" }, h.ListNames());
		}
	}
}
