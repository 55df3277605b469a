/*
 * Checks the image menu against a JPEG built in memory with known Exif values and against a tiny
 * EMF. ExifJpeg assembles a little-endian TIFF block of three IFDs and splices it in as an APP1
 * segment right after the JPEG's start marker; the tests read the Exif dialog's rows, save them as
 * XML or CSV by the ListFormat setting, change properties and save a new JPEG, comparing each
 * result with the values written. Dialogs opened from inside another dialog are answered from
 * BeginInvoke callbacks, with DialogResult.None keeping the outer dialog open until its inner
 * steps have run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace FileListView.Tests
{
	// 画像メニュー: フォーマット変換、Exif情報の一覧と保存、プロパティ変更後のJPEG保存
	public class ImageToolTests
	{
		/// <summary>
		/// BitConverter writes in the machine's byte order, which these helpers take to be
		/// little-endian to match the II header; Rat packs numerator and denominator pairs as
		/// 32-bit values, so Rat(1, 250) is 8 bytes.
		/// </summary>
		static byte[] U16(int v) => BitConverter.GetBytes((ushort)v);
		static byte[] U32(int v) => BitConverter.GetBytes(v);
		static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s + "\0");
		static byte[] Rat(params int[] nd) => nd.SelectMany(U32).ToArray();

		/// <summary>64x48 の JPEG に Exif APP1（IFD0, Exif IFD, GPS IFD; リトルエンディアン）を入れる</summary>
		static byte[] ExifJpeg()
		{
			var ifds = new[] {
				new[] { (269, 2, Ascii("say \"hi\"")), (270, 2, Ascii("sample")), (274, 3, U16(2)), (315, 2, Ascii("Taro")), (34665, 4, U32(0)), (34853, 4, U32(0)) },
				new[] { (33434, 5, Rat(1, 250)), (37380, 10, Rat(-1, 3)), (37510, 7, Encoding.ASCII.GetBytes("ASCII\0\0\0hello")), (41495, 3, U16(8)) },
				new[] { (2, 5, Rat(35, 1, 41, 1, 225, 10)), (7, 5, Rat(12, 1, 30, 1, 15, 1)) },
			};
			int[] at = new int[3];
			int pos = 8;
			// Offsets count from the start of the TIFF header and an IFD takes 2 bytes of count,
			// 12 per entry and 4 for the next offset, so IFD0 (6 entries) starts at 8, the second
			// IFD at 86 and the third at 140, and pos ends at 170, where the out-of-line values
			// begin.
			for (int i = 0; i < 3; i++) { at[i] = pos; pos += 2 + 12 * ifds[i].Length + 4; }
			var tiff = new List<byte> { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 };
			var data = new List<byte>();
			foreach (var ifd in ifds)
			{
				tiff.AddRange(U16(ifd.Length));
				foreach (var (id, type, v) in ifd)
				{
					// The count is the byte length divided by the size of one value of the type,
					// e.g. Rat(1, 250) of type 5 gives 8/8 = 1 and "sample" with its NUL, of type
					// 2, gives 7.
					tiff.AddRange(U16(id).Concat(U16(type)).Concat(U32(v.Length / new[] { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8 }[type])));
					// The two pointer tags get the real offsets of the second and third IFD
					// instead of their placeholder 0; other values of up to 4 bytes sit in the
					// entry padded with zeros, and longer ones are appended to the data area with
					// their offset in the entry.
					if (id == 34665 || id == 34853) tiff.AddRange(U32(at[id == 34665 ? 1 : 2]));
					else if (v.Length <= 4) tiff.AddRange(v.Concat(new byte[4 - v.Length]));
					else { tiff.AddRange(U32(pos + data.Count)); data.AddRange(v); }
				}
				tiff.AddRange(U32(0));
			}
			tiff.AddRange(data);
			var ms = new MemoryStream();
			using (var bmp = new Bitmap(64, 48))
			{
				using (var g = Graphics.FromImage(bmp)) g.Clear(Color.SteelBlue);
				bmp.Save(ms, ImageFormat.Jpeg);
			}
			byte[] jpg = ms.ToArray();
			// The APP1 length counts its own two bytes, the six of Exif\0\0 and the TIFF block,
			// hence 8 + tiff.Count, and must fit in two bytes; the segment goes right after the
			// two-byte start-of-image marker.
			int len = 8 + tiff.Count;
			return jpg.Take(2).Concat(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len }).Concat(Encoding.ASCII.GetBytes("Exif\0\0"))
				.Concat(tiff).Concat(jpg.Skip(2)).ToArray();
		}

		static FormHarness StartWithPhoto()
		{
			var h = FormHarness.Start();
			h.MakeFile("photo.jpg", ExifJpeg());
			h.ShowFolder(h.Home);
			h.Select("photo.jpg");
			return h;
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
		}

		[Fact]
		public void ConvertWritesEachFormat()
		{
			using var h = StartWithPhoto();
			var formats = new Dictionary<string, ImageFormat> { { ".bmp", ImageFormat.Bmp }, { ".gif", ImageFormat.Gif }, { ".jpg", ImageFormat.Jpeg }, { ".png", ImageFormat.Png }, { ".tif", ImageFormat.Tiff } };
			foreach (var f in formats)
			{
				string path = Path.Combine(h.Home, "out" + f.Key);
				h.AnswerFile(path);
				h.Click("ImageConvertMenu");
				using var img = new Bitmap(path);
				Assert.Equal(f.Value.Guid, img.RawFormat.Guid);
				Assert.Equal(new Size(64, 48), img.Size);
			}

			// 1サイズ（48x48）と全サイズ
			string one = Path.Combine(h.Home, "one.ico");
			h.AnswerFile(one);
			// Saving as .ico opens IconSize after the save dialog, the order in which the two
			// answers are queued; the radio whose text starts with "48 " picks a single size.
			h.AnswerForm<IconSize>(d => Field<GroupBox>(d, "SizeGroupBox").Controls.Cast<RadioButton>().First(r => r.Text.StartsWith("48 ")).Checked = true);
			h.Click("ImageConvertMenu");
			Assert.Equal(48, new Icon(one).Width);

			string all = Path.Combine(h.Home, "all.ico");
			h.AnswerFile(all);
			h.AnswerForm<IconSize>(d => { });
			h.Click("ImageConvertMenu");
			// Leaving IconSize as it opens writes every size; bytes 4 and 5 of an .ico header hold
			// the image count, here 14.
			Assert.Equal(14, BitConverter.ToUInt16(File.ReadAllBytes(all), 4));
			Assert.Equal(16, new Icon(all, 16, 16).Width);
			Assert.Equal(32, new Icon(all, 32, 32).Width);
		}

		[Fact]
		public void MetafileIsConvertedToPng()
		{
			using var h = FormHarness.Start();
			// EMR_HEADER（40x30 ピクセル、1024x768 ピクセル = 320x240 mm の画面）、黒いブラシ、
			// (5,5)-(35,25) の四角形（EMR_POLYGON16）、EMR_EOF
			int[] records = { 1, 88, 0, 0, 39, 29, 0, 0, 1249, 936, 0x464D4520, 0x10000, 164, 4, 1, 0, 0, 0, 1024, 768, 320, 240,
				37, 12, unchecked((int)0x80000004), 86, 44, 0, 0, 40, 30, 4, 5 | 5 << 16, 35 | 5 << 16, 35 | 25 << 16, 5 | 25 << 16, 14, 20, 0, 16, 20 };
			h.MakeFile("e.emf", records.SelectMany(U32).ToArray());
			h.ShowFolder(h.Home);
			h.Select("e.emf");
			Size size = h.Get<Metafile>("myMetafile").Size;

			string png = Path.Combine(h.Home, "out.png");
			h.AnswerFile(png);
			h.Click("ImageConvertMenu");
			Assert.Empty(h.Messages);
			using var img = new Bitmap(png);
			Assert.Equal(ImageFormat.Png.Guid, img.RawFormat.Guid);
			Assert.Equal(size, img.Size);
			// (20, 15) lies inside the filled rectangle, so it must be black.
			Assert.Equal(Color.Black.ToArgb(), img.GetPixel(20, 15).ToArgb());
		}

		/// <summary>画像情報表示を開いて一覧を読む。more は開いたダイアログの上で後から実行する
		/// （Mono のタイマーは Tick 中に再入しないので、入れ子のダイアログはその後で答える）</summary>
		static Dictionary<string, string> ShowExif(FormHarness h, Action<ExifInformation> more = null)
		{
			var rows = new Dictionary<string, string>();
			h.AnswerForm<ExifInformation>(f =>
			{
				foreach (ListViewItem i in Field<ListView>(f, "ExifListView").Items) rows[i.Text] = i.SubItems[1].Text;
				// With more, the dialog is answered with None and stays open; more runs later on
				// the UI thread, and only then is OK set to close it.
				if (more != null) f.BeginInvoke((Action)(() => { more(f); f.DialogResult = DialogResult.OK; }));
			}, more == null ? DialogResult.OK : DialogResult.None);
			h.Click("menuExif");
			return rows;
		}

		[Fact]
		public void ExifListsNamesAndValuesAndSavesXmlOrCsv()
		{
			using var h = StartWithPhoto();
			var rows = ShowExif(h);
			Assert.Equal(Path.Combine(h.Home, "photo.jpg"), rows["ファイル名"].Replace('\\', '/'));
			Assert.Equal("sample", rows["ImageDescription"]);
			Assert.Equal("左右反転", rows["Orientation"]);
			Assert.Equal("1/250 秒", rows["ExposureTime"]);
			Assert.Equal("-0.33 eV", rows["ExposureBiasValue"]);
			Assert.Equal("hello", rows["UserComment"]);
			Assert.Equal("連続カラーリニアセンサー", rows["SensingMethod"]);
			Assert.Equal("35度41分22.5秒", rows["GPSLatitude"]);
			Assert.Equal("12:30:15", rows["GPSTimeStamp"]);

			string xml = Path.Combine(h.Home, "exif.xml");
			// The save format comes from the ListFormat setting, set directly here: 0 writes XML
			// and 1 CSV.
			FormHarness.SetSetting("ListFormat", 0);
			ShowExif(h, f => { h.AnswerFile(xml); Field<Button>(f, "MakeInfomationFile").PerformClick(); });
			var doc = XDocument.Load(xml);
			Assert.Equal("1/250 秒", doc.Root.Element("ExposureTime").Value);
			Assert.Equal(rows.Count, doc.Root.Elements().Count());
			// An XML name can't start with a digit, so the element for tag 269 is looked up by its
			// encoded name.
			Assert.Equal("say \"hi\"", doc.Root.Element(XmlConvert.EncodeLocalName("269")).Value);  // 名前のないタグ

			string csv = Path.Combine(h.Home, "exif.csv");
			FormHarness.SetSetting("ListFormat", 1);
			ShowExif(h, f => { h.AnswerFile(csv); Field<Button>(f, "MakeInfomationFile").PerformClick(); });
			string[] lines = File.ReadAllLines(csv);
			Assert.Equal("項目名（プロパティID）,値", lines[0]);
			Assert.Contains("ExposureTime,\"1/250 秒\"", lines);
			// CSV values are quoted and inner quotes doubled, so say "hi" becomes "say ""hi""".
			Assert.Contains("269,\"say \"\"hi\"\"\"", lines);
		}

		[Fact]
		public void ChangedPropertiesAreSavedAsJpeg()
		{
			using var h = StartWithPhoto();
			string saved = Path.Combine(h.Home, "changed.jpg");
			string[] before = null;
			ShowExif(h, f =>
			{
				// The property dialog is answered with None so it stays open; the save dialog's
				// answer is queued from inside it and SaveButton is pressed later through
				// BeginInvoke.
				h.AnswerForm<ChangePropertyDialog>(d =>
				{
					before = new[] { Field<TextBox>(d, "ArtistBox").Text, Field<TextBox>(d, "CommentBox").Text };
					Field<TextBox>(d, "ArtistBox").Text = "Hanako";
					Field<TextBox>(d, "DateTimeBox").Text = "2021:02:03 04:05:06";
					Field<TextBox>(d, "CommentBox").Text = "こんにちは";
					h.AnswerFile(saved);
					d.BeginInvoke((Action)(() => Field<Button>(d, "SaveButton").PerformClick()));
				}, DialogResult.None);
				Field<Button>(f, "JpegSaveButton").PerformClick();
			});
			Assert.Equal(new[] { "Taro", "hello" }, before);

			using var img = new Bitmap(saved);
			// Text properties are decoded with code page 932 (Shift_JIS) and trailing NULs
			// dropped, so the Japanese comment only matches if it was saved in that encoding.
			string Text(int id) => Encoding.GetEncoding(932).GetString(img.GetPropertyItem(id).Value).Trim('\0');
			Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
			Assert.Equal("Hanako", Text(315));
			Assert.Equal("2021:02:03 04:05:06", Text(36867));
			// The comment is stored behind an eight-byte code prefix, JIS padded with NULs, as
			// Exif requires for UserComment; tags not edited must come through byte for byte.
			Assert.Equal("JIS\0\0\0\0\0こんにちは", Text(37510));
			Assert.Equal("sample", Text(270));
			Assert.Equal(Rat(1, 250), img.GetPropertyItem(33434).Value);
			Assert.Equal(Rat(12, 1, 30, 1, 15, 1), img.GetPropertyItem(7).Value);
		}

		[Fact]
		public void RationalsAndTagNames()
		{
			Assert.Equal("1/250", new URational(Rat(1, 250)).ToString());
			Assert.Equal(0.5, new URational(Rat(5, 10)).ToDouble());
			Assert.Equal("-1/3", new Rational(Rat(-1, 3)).ToString());
			// Rational is signed, so a negative denominator still gives a negative value: 1/-2 is
			// -0.5.
			Assert.Equal(-0.5, new Rational(Rat(1, -2)).ToDouble());
			var gps = new GPSRational(Rat(35, 1, 41, 1, 225, 10));
			Assert.Equal("35度41分22.5秒", gps.ToString());
			Assert.Equal("35:41:22.5", gps.ToString(":"));

			// 名前は XML の要素名になる。知らないIDは空文字
			var util = new ExifTagNameUtil();
			Assert.Equal("GPSLatitude", util.getTagNameByID(2));
			Assert.Equal("ExifIFDPointer", util.getTagNameByID(34665));
			Assert.Equal("", util.getTagNameByID(12345));
			for (int id = 0; id < 0x10000; id++)
			{
				string name = util.getTagNameByID(id);
				// VerifyName throws on an invalid name, so a single bad entry anywhere in the
				// 65536 IDs fails the test.
				if (name != "") XmlConvert.VerifyName(name);
			}
		}
	}
}
