/*
 * Drives the preview pane through a FormHarness: each test writes files into the harness home
 * folder, shows that folder, selects one file by name, then reads the form's named controls and
 * fields to see what the preview shows. MakeImage builds images as a blue field with a single red
 * pixel at the top-left, so one picture can check size, format, orientation and scaling. Paint
 * renders thumbBox into a white canvas by calling its paint handler directly. View menu choices
 * are clicked, and where they should persist they are checked again after Restart.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace FileListView.Tests
{
	// プレビュー欄: 画像・テキスト・ZIP・メディア・ドキュメントの表示と表示メニュー
	public class PreviewTests
	{
		// 青地に左上だけ赤い画像
		static void MakeImage(FormHarness h, string rel, int w, int hgt, ImageFormat format)
		{
			using (var bmp = new Bitmap(w, hgt))
			{
				// The Graphics is disposed right after Clear, so the fill is finished before
				// SetPixel and Save touch the bitmap.
				using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Blue);
				// This red pixel at (0,0) is the marker that RotateTurnsTheBitmap follows. Every
				// other pixel stays blue, which the paint checks rely on.
				bmp.SetPixel(0, 0, Color.Red);
				bmp.Save(Path.Combine(h.Home, rel), format);
			}
		}

		/// <summary>
		/// Reads the text of the Label with the given name; the tests use it for FormatBox,
		/// WidthBox and HeightBox.
		/// </summary>
		static string Text(FormHarness h, string label)
		{
			return h.Get<Label>(label).Text;
		}

		[Fact]
		public void ImageShowsFormatAndSizeAndIsReplaced()
		{
			using var h = FormHarness.Start();
			MakeImage(h, "a.png", 40, 30, ImageFormat.Png);
			MakeImage(h, "b.jpg", 20, 50, ImageFormat.Jpeg);
			h.ShowFolder(h.Home);

			h.Select("a.png");
			// aViewBitmap keeps the decoded image at its own 40x30 size, not the size of the
			// preview box.
			Assert.Equal(new Size(40, 30), h.Get<Bitmap>("aViewBitmap").Size);
			Assert.Equal(new[] { "PNG", "40", "30" }, new[] { Text(h, "FormatBox"), Text(h, "WidthBox"), Text(h, "HeightBox") });
			Assert.Equal("a.png", h.Get<StatusBarPanel>("statusBarPanel2").Text);

			// The second image differs from the first in format and in both dimensions (20x50 JPEG
			// against 40x30 PNG), so any field left over from the first selection would fail.
			h.Select("b.jpg");
			Assert.Equal(new[] { "JPEG", "20", "50" }, new[] { Text(h, "FormatBox"), Text(h, "WidthBox"), Text(h, "HeightBox") });
			Assert.Equal("b.jpg", h.Get<StatusBarPanel>("statusBarPanel2").Text);
		}

		[Fact]
		public void UnreadableImageShowsNothingAndTheNextOneIsDrawn()
		{
			using var h = FormHarness.Start();
			h.MakeFile("bad.jpg", "not an image");
			MakeImage(h, "a.png", 10, 10, ImageFormat.Png);
			h.ShowFolder(h.Home);

			// The file has a .jpg name but holds text, so decoding fails. aViewBitmap must then be
			// null rather than keep an earlier image.
			h.Select("bad.jpg");
			Assert.Null(h.Get<Bitmap>("aViewBitmap"));
			h.Select("a.png");
			// Neither the bad file nor the switch to the good one may raise a message box.
			Assert.Empty(h.Messages);
			using (Bitmap drawn = Paint(h))
			{
				// The centre of the painted thumbnail must be blue, which shows the good image is
				// drawn after the failed one.
				Assert.Equal(Color.Blue.ToArgb(), drawn.GetPixel(drawn.Width / 2, drawn.Height / 2).ToArgb());
			}
		}

		[Fact]
		public void EpsShowsItsTiffPreview()
		{
			using var h = FormHarness.Start();
			// The BoundingBox of 0 0 64 32 is where the expected width 64 and height 32 come from,
			// while the embedded TIFF preview is only 16x8.
			byte[] ps = Encoding.ASCII.GetBytes("%!PS-Adobe-3.0 EPSF-3.0\n%%BoundingBox: 0 0 64 32\n%%EndComments\n");
			byte[] tiff;
			using (var bmp = new Bitmap(16, 8))
			using (var ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Tiff);
				tiff = ms.ToArray();
			}
			// DOS EPS バイナリヘッダー: PS の位置と長さ、WMF なし、TIFF の位置と長さ
			var eps = new MemoryStream();
			// The header is 30 bytes: a 4-byte leading value, six 4-byte ints and a 2-byte ushort.
			// That is why the PostScript starts at offset 30 and the TIFF at 30 + ps.Length.
			var w = new BinaryWriter(eps);
			w.Write(0xC6D3D0C5u);
			foreach (int v in new[] { 30, ps.Length, 0, 0, 30 + ps.Length, tiff.Length }) w.Write(v);
			w.Write((ushort)0xFFFF);
			w.Write(ps);
			w.Write(tiff);
			h.MakeFile("pict.eps", eps.ToArray());
			h.ShowFolder(h.Home);

			h.Select("pict.eps");
			// The bitmap comes from the 16x8 TIFF, while the size fields come from the bounding
			// box, so the two sources are checked separately.
			Assert.Equal(new Size(16, 8), h.Get<Bitmap>("aViewBitmap").Size);
			Assert.Equal(new[] { "EPS", "64", "32" }, new[] { Text(h, "FormatBox"), Text(h, "WidthBox"), Text(h, "HeightBox") });
		}

		[Fact]
		public void ShiftJisAndUtf8TextShow()
		{
			using var h = FormHarness.Start();
			string text = "吾輩は猫である。名前はまだ無い。\nどこで生れたかとんと見当がつかぬ。何でも薄暗いじめじめした所でニャーニャー泣いていた事だけは記憶している。\n";
			// The same text is stored once as Shift_JIS bytes and once through MakeFile's string
			// overload, and both must decode to exactly the original string.
			h.MakeFile("sjis.txt", Encoding.GetEncoding("Shift_JIS").GetBytes(text));
			h.MakeFile("utf8.txt", text);
			h.ShowFolder(h.Home);

			var box = h.Get<RichTextBox>("summaryBox");
			h.Select("sjis.txt");
			Assert.Equal(text, box.Text);
			h.Select("utf8.txt");
			Assert.Equal(text, box.Text);
			// After the second selection, aTextFilePath holds the full path of utf8.txt.
			Assert.Equal(Path.Combine(h.Home, "utf8.txt"), h.Get<string>("aTextFilePath"));
		}

		[Fact]
		public void EditedTextIsSavedAsAndSaved()
		{
			using var h = FormHarness.Start();
			string file = h.MakeFile("memo.txt", "first line\n");
			string copy = Path.Combine(h.Home, "copy.txt");
			h.ShowFolder(h.Home);
			var box = h.Get<RichTextBox>("summaryBox");

			h.Select("memo.txt");
			box.Text = "編集した行";
			// copy.txt is queued as the reply to the file dialog that menuSaveAs opens.
			h.AnswerFile(copy);
			h.Click("menuSaveAs");
			// TrimEnd lets the check pass whether or not the saved file ends with a newline.
			Assert.Equal("編集した行", File.ReadAllText(copy).TrimEnd());

			// 名前をつけて保存で一覧が更新されるので選び直す
			h.Select("memo.txt");
			// The reload shows the original content, so menuSaveAs wrote only the copy and left
			// memo.txt unchanged.
			Assert.Equal("first line\n", box.Text);
			box.Text = "saved line";
			h.Click("menuSave");
			Assert.Equal("saved line", File.ReadAllText(file).TrimEnd());
		}

		[Fact]
		public void ZipShowsItsEntries()
		{
			using var h = FormHarness.Start();
			using (var zip = new ZipOutputStream(File.Create(Path.Combine(h.Home, "pack.zip"))))
			{
				foreach (string name in new[] { "one.txt", "sub/two.txt" })
				{
					zip.PutNextEntry(new ZipEntry(name));
					// Each entry holds 100 bytes of 'x', which is the value expected in the size
					// column, SubItems[1].
					byte[] data = Encoding.ASCII.GetBytes(new string('x', 100));
					zip.Write(data, 0, data.Length);
				}
			}
			h.MakeFile("note.txt", "note");
			h.ShowFolder(h.Home);
			h.Select("pack.zip");

			var list = h.Get<ListView>("ZipList");
			Assert.True(list.Visible);
			// While a ZIP is selected, the entry list takes the place of summaryBox.
			Assert.False(h.Get<RichTextBox>("summaryBox").Visible);
			Assert.Equal(2, list.Items.Count);
			Assert.Equal("one.txt", list.Items[0].Text);
			Assert.Equal("sub/two.txt", list.Items[1].Text);
			Assert.Equal("100", list.Items[0].SubItems[1].Text);

			// 別のファイルを選ぶとテキストボックスに戻る
			h.Select("note.txt");
			Assert.False(list.Visible);
			// Leaving the ZIP clears its entries as well as hiding the list.
			Assert.Empty(list.Items);
		}

		[Fact]
		public void MediaGoesToThePlayerOnlyWhileItIsUsed()
		{
			using var h = FormHarness.Start();
			// 64 zero bytes are enough, because only the path handed to the player is checked, not
			// playback.
			string song = h.MakeFile("song.mp3", new byte[64]);
			h.MakeFile("clip.avi", new byte[64]);
			h.ShowFolder(h.Home);
			var player = h.Get<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer1");

			h.Select("song.mp3");
			Assert.Equal(song, player.URL);
			Assert.True(player.Visible);
			Assert.False(h.Get<PictureBox>("thumbBox").Visible);

			// 使わないにすると再生を止めてサムネイルに戻り、次のメディアも再生しない
			h.Click("menuMediaPlayer");
			Assert.False(player.Visible);
			Assert.True(h.Get<PictureBox>("thumbBox").Visible);
			h.Select("clip.avi");
			// With the player switched off, selecting clip.avi leaves URL empty and the player
			// hidden.
			Assert.Equal("", player.URL);
			Assert.False(player.Visible);

			// 次回起動時も使わない
			h.Restart();
			h.ShowFolder(h.Home);
			h.Select("song.mp3");
			// The player is looked up again from the restarted form.
			Assert.False(h.Get<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer1").Visible);
		}

		[Fact]
		public void DocumentsGoToTheBrowserOnlyWhileItIsUsed()
		{
			using var h = FormHarness.Start();
			h.MakeFile("page.html", "<html><body>hello</body></html>");
			h.MakeFile("other.htm", "<html><body>other</body></html>");
			h.ShowFolder(h.Home);
			var browser = h.Get<WebBrowser>("webBrowser1");

			h.Select("page.html");
			Assert.True(browser.Visible);
			Assert.False(h.Get<RichTextBox>("summaryBox").Visible);

			h.Click("menuWebBrouser");
			Assert.False(browser.Visible);
			Assert.True(h.Get<RichTextBox>("summaryBox").Visible);
			h.Select("other.htm");
			// With the browser switched off, bWebBrouserOn stays false and the HTML file leaves
			// summaryBox empty instead of showing its markup.
			Assert.False(h.Get<bool>("bWebBrouserOn"));
			Assert.Equal("", h.Get<RichTextBox>("summaryBox").Text);
		}

		[Fact]
		public void RotateTurnsTheBitmap()
		{
			using var h = FormHarness.Start();
			MakeImage(h, "r.png", 40, 20, ImageFormat.Png);
			h.ShowFolder(h.Home);
			h.Select("r.png");

			// 左上の赤い点の行き先で向きを確かめる
			h.Click("MenuRotate90");
			var bmp = h.Get<Bitmap>("aViewBitmap");
			Assert.Equal(new Size(20, 40), bmp.Size);
			// A clockwise turn makes the 40x20 image 20x40 and moves the red pixel from (0,0) to
			// the top-right corner, (19,0).
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(19, 0).ToArgb());

			h.Click("MenuRotate180");
			// A further 180 degrees sends it to the bottom-left, (0,39). The test keeps the bmp
			// reference taken earlier, so rotation must change that same bitmap object.
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 39).ToArgb());

			h.Click("MenuRotateLeft90");
			Assert.Equal(new Size(40, 20), bmp.Size);
			// Turning left restores 40x20 with the pixel at (39,19): the net turn is 180 degrees
			// from the start.
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(39, 19).ToArgb());
		}

		/// <summary>
		/// Renders thumbBox off-screen by invoking thumbBox_Paint on a white canvas the size of the
		/// box's client area. The caller must dispose the returned bitmap.
		/// </summary>
		static Bitmap Paint(FormHarness h)
		{
			var box = h.Get<PictureBox>("thumbBox");
			var canvas = new Bitmap(box.ClientSize.Width, box.ClientSize.Height);
			using (var g = Graphics.FromImage(canvas))
			{
				g.Clear(Color.White);
				h.Call("thumbBox_Paint", box, new PaintEventArgs(g, box.ClientRectangle));
			}
			return canvas;
		}

		[Fact]
		public void SmallImagesAreEnlargedOnlyWhileChecked()
		{
			using var h = FormHarness.Start();
			MakeImage(h, "small.png", 10, 10, ImageFormat.Png);
			h.ShowFolder(h.Home);
			h.Select("small.png");

			// 拡大すると枠いっぱい、しないと中央に元の大きさ
			using (Bitmap big = Paint(h))
			{
				// When enlarged to fill the box, the blue 10x10 image still covers a point 30
				// pixels in from the right edge.
				Assert.Equal(Color.Blue.ToArgb(), big.GetPixel(big.Width - 30, big.Height / 2).ToArgb());
			}
			h.Click("menuEnlargeImage");
			AssertNotEnlarged(h);

			// 次回起動時も拡大しない
			h.Restart();
			h.ShowFolder(h.Home);
			h.Select("small.png");
			AssertNotEnlarged(h);
		}

		static void AssertNotEnlarged(FormHarness h)
		{
			using (Bitmap small = Paint(h))
			{
				// When not enlarged, the 10x10 image sits at the centre, so 30 pixels from the
				// right edge is white background, while 2 pixels right of centre is blue.
				Assert.Equal(Color.White.ToArgb(), small.GetPixel(small.Width - 30, small.Height / 2).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), small.GetPixel(small.Width / 2 + 2, small.Height / 2).ToArgb());
			}
		}

		[Fact]
		public void InterpolationSurvivesRestart()
		{
			using var h = FormHarness.Start();
			h.Click("menuSaveSettingValue");
			h.Click("menuItpHigh");
			// intpo holds the interpolation mode chosen from the menu.
			Assert.Equal(InterpolationMode.High, h.Get<InterpolationMode>("intpo"));

			h.Restart();
			Assert.Equal(InterpolationMode.High, h.Get<InterpolationMode>("intpo"));
			// The check marks must follow the restored value: High checked, Default unchecked.
			Assert.True(h.Get<MenuItem>("menuItpHigh").Checked);
			Assert.False(h.Get<MenuItem>("menuItpDefault").Checked);
		}
	}
}
