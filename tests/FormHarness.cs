/*
 * Runs the application's main form inside the test process and drives it through reflection. Start
 * gives each test a new Home under the user profile, points XDG_DATA_HOME and XDG_CONFIG_HOME
 * there, resets the settings and launches the form; Dispose closes the form and deletes Home. A 50
 * ms WinForms timer looks for new modal forms, records message box texts in Messages and applies
 * the queued answers in order, dismissing any modal form that no answer matches. Everything runs
 * on the test thread, so the form handles events only inside a modal loop or Pump, and tests run
 * one at a time because environment variables, settings and the clipboard belong to the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FileListView.Tests
{
	/// <summary>
	/// Starts the real Form1 the way Main does and drives it: menu items clicked, modal dialogs
	/// answered from a WinForms timer, each test in a fresh folder that also holds its settings and trash.
	/// </summary>
	public sealed class FormHarness : IDisposable
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

		public string Home { get; private set; }
		public Form1 Form { get; private set; }
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// Pending answers as pairs of a test for the dialog and the action that fills and closes
		/// it; only the head is tried, so answers must be queued in the order their dialogs open.
		/// </summary>
		readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
		/// <summary>
		/// Modal forms already handled, so a dialog still open on a later tick is not answered
		/// twice.
		/// </summary>
		readonly HashSet<Form> seen = new HashSet<Form>();
		System.Windows.Forms.Timer timer;

		static FormHarness()
		{
			// Main の登録と同じ
			Application.ThreadException += Form1.Application_ThreadException;
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
		}

		public static FormHarness Start(params string[] argv)
		{
			var h = new FormHarness();
			h.Home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "flv-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(h.Home);
			// The trash (see RecycleBin.Dir) and the settings follow these variables, so each test
			// keeps its own under Home.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(h.Home, ".local/share"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(h.Home, ".config"));
			var settings = Settings;
			// Reset restores the default values so nothing set by an earlier test carries over.
			settings.GetType().GetMethod("Reset").Invoke(settings, null);
			h.Launch(argv);
			return h;
		}

		static object Settings
		{
			get { return typeof(Form1).Assembly.GetType("FileListView.Properties.Settings").GetProperty("Default").GetValue(null); }
		}

		/// <summary>Properties.Settings.Default の値</summary>
		public static object Setting(string name)
		{
			return Settings.GetType().GetProperty(name).GetValue(Settings);
		}

		public static void SetSetting(string name, object value)
		{
			Settings.GetType().GetProperty(name).SetValue(Settings, value);
		}

		void Launch(string[] argv)
		{
			seen.Clear();
			// The timer is made on the thread that shows the form, because a WinForms timer only
			// ticks through that thread's message loop, which here means inside ShowDialog or
			// Pump.
			timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += OnTick;
			timer.Start();
			Form = new Form1(argv);
			Form.Show();
			Pump();
		}

		/// <summary>閉じて（設定保存）同じフォルダーで起動し直す</summary>
		public void Restart(params string[] argv)
		{
			Close();
			Settings.GetType().GetMethod("Reload").Invoke(Settings, null);
			Launch(argv);
		}

		void Close()
		{
			if (Form != null && !Form.IsDisposed)
			{
				Form.Close();
				Form.Dispose();
			}
			timer.Stop();
			timer.Dispose();
			Pump();
		}

		public void Dispose()
		{
			Close();
			try { Directory.Delete(Home, true); } catch (Exception) { }
		}

		public void Pump(int rounds = 10)
		{
			// Each round handles all waiting messages and then sleeps 5 ms, so the default ten
			// rounds take at least 50 ms, about one timer interval.
			for (int i = 0; i < rounds; i++)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		/// <summary>条件が満たされるまで（最大 ms ミリ秒）イベントを処理する</summary>
		public bool PumpUntil(Func<bool> done, int ms = 5000)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (!done())
			{
				if (DateTime.Now > end) return false;
				Pump(1);
			}
			return true;
		}

		public string MakeDir(string rel)
		{
			return Directory.CreateDirectory(Path.Combine(Home, rel)).FullName;
		}

		public string MakeFile(string rel, byte[] data)
		{
			string path = Path.Combine(Home, rel);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, data);
			return path;
		}

		public string MakeFile(string rel, string text)
		{
			return MakeFile(rel, System.Text.Encoding.UTF8.GetBytes(text));
		}

		// ---- reflection ----

		static MemberInfo Member(Type t, string name)
		{
			// Walks up the base types because GetField and GetProperty on a derived type don't
			// return private members of its bases; at each level a field wins over a property of
			// the same name.
			for (; t != null; t = t.BaseType)
			{
				MemberInfo m = (MemberInfo)t.GetField(name, All | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, All | BindingFlags.DeclaredOnly);
				if (m != null) return m;
			}
			throw new MissingMemberException(name);
		}

		public T Get<T>(string member)
		{
			var m = Member(Form.GetType(), member);
			return (T)(m is FieldInfo f ? f.GetValue(Form) : ((PropertyInfo)m).GetValue(Form));
		}

		public void Set(string member, object value)
		{
			var m = Member(Form.GetType(), member);
			if (m is FieldInfo f) f.SetValue(Form, value); else ((PropertyInfo)m).SetValue(Form, value);
		}

		public object Call(string method, params object[] args)
		{
			var mi = Form.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length);
			try
			{
				return mi.Invoke(Form, args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the handler's own exception with its original stack trace instead of
				// the TargetInvocationException wrapper, so a test sees the application's error
				// directly.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// ---- tree and list ----

		public TreeView Tree
		{
			get { return Get<ExplorerTreeView.ExplorerTreeView>("FolderTreeView").ActiveTreeView; }
		}

		public ListView List
		{
			get { return Get<ListView>("FileListView"); }
		}

		static string PathOf(TreeNode n)
		{
			return n.Tag is ExplorerTreeView.ShellItem s ? s.GetPath() : null;
		}

		/// <summary>ツリーをルートから展開してフォルダーのノードを選択する</summary>
		public void ShowFolder(string fullPath)
		{
			// Trailing slashes are trimmed so the path compares equal to node paths; the root /
			// trims to an empty string and is set back to /.
			fullPath = Path.GetFullPath(fullPath).TrimEnd('/');
			if (fullPath == "") fullPath = "/";
			TreeNode node = Find(Tree.Nodes[0], fullPath, true);
			if (node == null) throw new InvalidOperationException("no tree node for " + fullPath);
			Tree.SelectedNode = node;
			Pump();
		}

		/// <summary>
		/// Depth-first search that expands each node it enters; a node with an absolute path is
		/// entered only when the target lies below it, e.g. for /home/u/x the node /home is entered
		/// and /usr is not, while the root / matches every target and an empty path is skipped
		/// except at the top.
		/// </summary>
		TreeNode Find(TreeNode n, string target, bool top)
		{
			string p = PathOf(n);
			if (p == target) return n;
			bool rooted = p != null && p.StartsWith("/");
			if (rooted && !target.StartsWith(p.TrimEnd('/') + "/") && !top) return null;
			if (p == "" && !top) return null;
			n.Expand();
			Pump(1);
			foreach (TreeNode c in n.Nodes)
			{
				TreeNode r = Find(c, target, false);
				if (r != null) return r;
			}
			return null;
		}

		/// <summary>条件に合う最初のノード（ルートとその子を展開して探す）を選択する</summary>
		public void SelectNode(Func<TreeNode, bool> match)
		{
			Tree.Nodes[0].Expand();
			Pump(1);
			TreeNode node = Walk(Tree.Nodes).FirstOrDefault(match);
			if (node == null) throw new InvalidOperationException("no matching tree node");
			Tree.SelectedNode = node;
			Pump();
		}

		static IEnumerable<TreeNode> Walk(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode c in Walk(n.Nodes)) yield return c;
			}
		}

		public void Select(params string[] names)
		{
			ListViewItem first = null;
			foreach (ListViewItem item in List.Items)
			{
				// Every item's selection is rewritten, so Select() with no names clears it; names
				// not in the list are ignored.
				item.Selected = names.Contains(item.Text);
				if (names.Length > 0 && item.Text == names[0]) first = item;
			}
			// 最初に挙げた名前にフォーカス
			if (first != null) List.FocusedItem = first;
			Pump();
		}

		public string[] ListNames()
		{
			return List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		// ---- menus and dialogs ----

		/// <summary>メニュー項目をクリックする（親メニューの Popup を先に通し、無効なら失敗）</summary>
		public void Click(string menuField)
		{
			MenuItem mi = Get<MenuItem>(menuField);
			Menu parent = mi.Parent;
			if (parent is MenuItem || parent is ContextMenu)
			{
				// OnPopup is protected and is called by reflection so that handlers updating items
				// on Popup run before Enabled is checked, as when a user opens the menu.
				parent.GetType().GetMethod("OnPopup", All).Invoke(parent, new object[] { EventArgs.Empty });
			}
			if (!mi.Enabled) throw new InvalidOperationException(menuField + " is disabled");
			// PerformClick returns only after any modal dialog opened by the handler has closed,
			// since ShowDialog runs its own message loop in which the timer answers it.
			mi.PerformClick();
			Pump();
		}

		void Enqueue(Func<Form, bool> accepts, Action<Form> apply)
		{
			answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(accepts, apply));
		}

		static bool IsMessageBox(Form f)
		{
			// Message boxes are recognised by the name of the form type Mono's WinForms uses for
			// them, since MessageBox.Show gives no form to compare with.
			return f.GetType().Name == "MessageBoxForm";
		}

		static CommonDialog Owner(Form f)
		{
			var fi = f.GetType().GetField("owner", All);
			return fi == null ? null : fi.GetValue(f) as CommonDialog;
		}

		public void AnswerMessage(DialogResult r)
		{
			Enqueue(IsMessageBox, f => f.DialogResult = r);
		}

		public void AnswerFolder(string path)
		{
			Enqueue(f => Owner(f) is FolderBrowserDialog, f =>
			{
				typeof(FolderBrowserDialog).GetField("selectedPath", All).SetValue(Owner(f), path);
				f.DialogResult = DialogResult.OK;
			});
		}

		public void AnswerFile(string path)
		{
			Enqueue(f => Owner(f) is FileDialog, f =>
			{
				// Mono の FileDialog はサムネイル作成スレッドがロックを持ったまま Invoke するので、
				// 閉じる前に別スレッドで止めておく（UI スレッドで止めると互いに待って止まる）
				object view = typeof(FileDialog).GetField("mwfFileView", All).GetValue(Owner(f));
				object creator = view.GetType().GetField("thumbCreator", All).GetValue(view);
				if (creator != null)
				{
					var stop = System.Threading.Tasks.Task.Run(() => creator.GetType().GetMethod("Stop", All).Invoke(creator, null));
					while (!stop.IsCompleted) Pump(1);
				}
				// ファイル名欄に入れて「保存」「開く」ボタンを押す
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(Owner(f))).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(Owner(f))).PerformClick();
			});
		}

		public void AnswerForm<T>(Action<T> fill, DialogResult r = DialogResult.OK) where T : Form
		{
			Enqueue(f => f is T, f =>
			{
				fill((T)f);
				f.DialogResult = r;
			});
		}

		void OnTick(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (f == Form || !f.Visible || !f.Modal || seen.Contains(f)) continue;
				seen.Add(f);
				if (IsMessageBox(f))
				{
					Messages.Add((string)f.GetType().GetField("msgbox_text", All).GetValue(f));
				}
				// Only the head of the queue is compared with the new form; if it doesn't match,
				// the form gets a default answer and the queued answer waits for a later dialog.
				if (answers.Count > 0 && answers.Peek().Key(f))
				{
					// Tick の外で答える: 答えの中で開くダイアログにも次の Tick が答えられる
					Action<Form> apply = answers.Dequeue().Value;
					Form dialog = f;
					f.BeginInvoke((Action)(() => apply(dialog)));
				}
				else if (IsMessageBox(f))
				{
					var buttons = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", All).GetValue(f);
					// An unanswered Yes/No box gets No and any other box OK, so an unexpected
					// question is declined.
					f.DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK;
				}
				else
				{
					// Any other unexpected modal form is cancelled, so a missing answer ends in a
					// failed assertion rather than a hang.
					f.DialogResult = DialogResult.Cancel;
				}
			}
		}
	}
}
