/*
 * Checks what survives a restart. Window size and location come back only while
 * menuSaveSettingValue is checked. View settings such as interpolation and image enlarging come
 * back either way. Starting with -init ignores all saved values.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace FileListView.Tests
{
	public class StartTests
	{
		[Fact]
		public void SavedLayoutAndViewSettingsComeBackUnlessInit()
		{
			using (var h = FormHarness.Start())
			{
				// 設定なしの初回起動: ツリーが埋まり、最初のフォルダーが表示される
				Assert.True(h.Tree.Nodes.Count > 0);
				Assert.StartsWith("ファイル一覧", h.Get<TextBox>("FileHeadTextBox").Text);
				Assert.False(h.Get<MenuItem>("menuSaveSettingValue").Checked);

				h.Click("menuSaveSettingValue");
				h.Click("menuItpHigh");
				h.Click("menuEnlargeImage");
				h.Form.Location = new Point(40, 30);
				h.Form.Size = new Size(900, 600);
				// Pump processes pending window messages, so the new location and size take effect
				// before Restart.
				h.Pump();

				h.Restart();
				Assert.Equal(new Size(900, 600), h.Form.Size);
				Assert.Equal(new Point(40, 30), h.Form.Location);
				Assert.True(h.Get<MenuItem>("menuSaveSettingValue").Checked);
				Assert.True(h.Get<MenuItem>("menuItpHigh").Checked);
				Assert.False(h.Get<MenuItem>("menuItpDefault").Checked);
				Assert.False(h.Get<MenuItem>("menuEnlargeImage").Checked);

				// 二度目も縮まない
				h.Restart();
				Assert.Equal(new Size(900, 600), h.Form.Size);

				// -init はデザイナーの既定値で起動する
				h.Restart("-init");
				// -init also unchecks menuSaveSettingValue and puts both view options back to
				// their starting states.
				Assert.NotEqual(new Size(900, 600), h.Form.Size);
				Assert.False(h.Get<MenuItem>("menuSaveSettingValue").Checked);
				Assert.True(h.Get<MenuItem>("menuItpDefault").Checked);
				Assert.True(h.Get<MenuItem>("menuEnlargeImage").Checked);
			}
		}

		[Fact]
		public void LayoutIsNotRestoredWhenTheMenuIsOff()
		{
			using (var h = FormHarness.Start())
			{
				h.Click("menuEnlargeImage");
				// menuSaveSettingValue is never checked here, so this size must not return after
				// the restart.
				h.Form.Size = new Size(880, 560);
				h.Restart();
				Assert.NotEqual(new Size(880, 560), h.Form.Size);
				// 表示設定はレイアウトと別に戻る
				Assert.False(h.Get<MenuItem>("menuEnlargeImage").Checked);
			}
		}
	}
}
