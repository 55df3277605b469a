/*
 * Lets the user edit five text tags of an image and save the image as a JPEG whose Exif block is
 * rebuilt from scratch. The constructor decodes the current tag values into the text boxes,
 * matching each tag ID's index in ids to the same index in boxes. SaveButton_Click turns the boxes
 * back into property items, keeps every other tag, and hands the list to JpegWithExif.
 * JpegWithExif encodes the pixels, lays the tags out as a little-endian TIFF structure through
 * WriteIfd and WriteSubIfd, and splices that structure in as the APP1 segment right after SOI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace FileListView
{
    /// <summary>
    /// 画像のテキスト系プロパティを変更して、JPEG画像として保存する
    /// </summary>
    public partial class ChangePropertyDialog : Form
    {
        /// <summary>
        /// Source image. Its PropertyItems are read again at save time, so tags that are not edited
        /// here are carried over.
        /// </summary>
        Bitmap image;
        string sourcePath;
        /// <summary>
        /// Encoding of the UserComment body. Code page 1200 makes the save write the UNICODE
        /// header; any other code page gets the JIS header.
        /// </summary>
        Encoding commentEncoding;
        // 編集する項目のID（テキストボックスと同じ並び）: 画像タイトル, 作者名, 著作権者, 撮影日時, ユーザーコメント
        static readonly int[] ids = { 270, 315, 33432, 36867, 37510 };
        /// <summary>
        /// Same order as ids, so an index into one is an index into the other.
        /// </summary>
        TextBox[] boxes;
        // ASCII型の項目はシフトJISで読み書きする（ASCIIの範囲はそのまま）
        static readonly Encoding sjis = Encoding.GetEncoding(932);

        public ChangePropertyDialog(Bitmap image, string sourcePath, Encoding commentEncoding)
        {
            InitializeComponent();
            this.image = image;
            this.sourcePath = sourcePath;
            this.commentEncoding = commentEncoding;
            boxes = new TextBox[] { DescriptionBox, ArtistBox, CopyrightBox, DateTimeBox, CommentBox };
            // Tags not listed in ids are skipped, and if a listed tag appears twice, the later
            // item's text wins. Trim('\0') strips NUL terminators and padding, so a value of only
            // NULs shows as an empty box.
            foreach (PropertyItem p in image.PropertyItems)
            {
                // Position of the tag in ids, which is also the position of its text box; -1 means
                // the tag is not edited here.
                int i = Array.IndexOf(ids, p.Id);
                if (i < 0)
                {
                    continue;
                }
                // ユーザーコメントは先頭8バイトが文字コード名
                boxes[i].Text = (p.Id == 37510 ? commentEncoding.GetString(p.Value, 8, p.Value.Length - 8) : sjis.GetString(p.Value)).Trim('\0');
            }
        }

        /// <summary>
        /// 保存先を聞いて、変更したプロパティ付きのJPEGを書く
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "保存するJPEGファイルを設定してください。";
            sfd.Filter = "JPEGファイル(*.jpg)|*.jpg";
            sfd.DefaultExt = "jpg";
            sfd.AddExtension = true;
            sfd.InitialDirectory = Path.GetDirectoryName(sourcePath);
            // Cancelling the file dialog writes nothing and leaves this dialog open.
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // 編集項目を一旦外し、空でないものを入れ直す
            List<PropertyItem> items = new List<PropertyItem>();
            // Every tag other than the five is copied unchanged, including pointer and thumbnail
            // tags, which JpegWithExif drops or regenerates later.
            foreach (PropertyItem p in image.PropertyItems)
            {
                if (Array.IndexOf(ids, p.Id) < 0)
                {
                    items.Add(p);
                }
            }
            for (int i = 0; i < ids.Length; i++)
            {
                // An empty box removes the tag from the output rather than writing an empty
                // string.
                if (boxes[i].Text == string.Empty)
                {
                    continue;
                }
                if (ids[i] == 37510)
                {
                    // Both headers are exactly 8 bytes, matching the 8 bytes the constructor skips
                    // when reading. Code page 1200 is UTF-16 little-endian.
                    byte[] head = Encoding.ASCII.GetBytes(commentEncoding.CodePage == 1200 ? "UNICODE\0" : "JIS\0\0\0\0\0");
                    byte[] body = commentEncoding.GetBytes(boxes[i].Text);
                    byte[] value = new byte[8 + body.Length];
                    head.CopyTo(value, 0);
                    body.CopyTo(value, 8);
                    // Type 7 (undefined) is used because the value is an 8-byte header followed by
                    // raw encoded text, not a NUL-terminated string.
                    items.Add(NewItem(37510, 7, value));
                }
                else
                {
                    // Type 2 (ASCII) values end with a NUL, so "ab" becomes 3 bytes and WriteIfd
                    // stores it inline in the entry.
                    items.Add(NewItem(ids[i], 2, sjis.GetBytes(boxes[i].Text + "\0")));
                }
            }
            // The whole file is written in one call, and a file that already has the chosen name
            // is replaced.
            File.WriteAllBytes(sfd.FileName, JpegWithExif(image, items));
            MessageBox.Show("保存しました。");
            // Setting DialogResult tells the caller of ShowDialog that a file was saved; the
            // cancel button returns Cancel instead.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        // PropertyItem には公開コンストラクタがない
        private static PropertyItem NewItem(int id, short type, byte[] value)
        {
            // Creates the object without running any constructor, so every field used later must
            // be set here, with Len kept equal to the value length.
            PropertyItem p = (PropertyItem)FormatterServices.GetUninitializedObject(typeof(PropertyItem));
            p.Id = id;
            p.Type = type;
            p.Value = value;
            p.Len = value.Length;
            return p;
        }

        /// <summary>
        /// JPEGに符号化し、SOI の直後に items から作った Exif APP1 を入れる。
        /// エンコーダーが書いた APP1 は捨てる（libgdiplus は PropertyItem を書かない）。
        /// </summary>
        private static byte[] JpegWithExif(Bitmap image, List<PropertyItem> items)
        {
            MemoryStream jpeg = new MemoryStream();
            // The encoder's output supplies the image data; only its leading APP1 segment, if
            // there is one, is replaced.
            image.Save(jpeg, ImageFormat.Jpeg);
            byte[] j = jpeg.ToArray();
            // rest is where copying of the encoder output resumes. When bytes 2–3 are the APP1
            // marker FF E1, rest skips SOI, the marker and the whole segment, whose big-endian
            // length counts its own two bytes: a length of 0x0010 gives 4 + 16 = 20. Otherwise
            // rest skips only the 2-byte SOI, because the result writes its own SOI.
            int rest = j[3] == 0xE1 ? 4 + (j[4] << 8 | j[5]) : 2;

            // TIFF ヘッダ（リトルエンディアン）と IFD0 / Exif IFD / GPS IFD
            SortedDictionary<int, PropertyItem> ifd0 = new SortedDictionary<int, PropertyItem>();
            SortedDictionary<int, PropertyItem> exif = new SortedDictionary<int, PropertyItem>();
            SortedDictionary<int, PropertyItem> gps = new SortedDictionary<int, PropertyItem>();
            foreach (PropertyItem p in items)
            {
                int id = p.Id;
                // IFD へのポインタは書き直し、サムネイル（GDI+ の 0x5000 番台と JPEG 位置）と互換性 IFD は書かない
                if (id == 34665 || id == 34853 || id == 40965 || id == 513 || id == 514 || (id >= 0x5000 && id < 0x6000))
                {
                    continue;
                }
                // GPS は 0～31、撮影条件のタグは Exif IFD、残りは IFD0
                (id < 32 ? gps : id == 33434 || id == 33437 || (id >= 34850 && id < 0x9C9B) || (id >= 0xA000 && id < 0xA500) ? exif : ifd0)[id] = p;
            }
            // ポインタの値は WriteSubIfd が書く
            if (exif.Count > 0)
            {
                // Four zero bytes keep the pointer value inline, so WriteIfd records the position
                // of its field for WriteSubIfd to patch. The pointer is added only when the
                // sub-IFD has entries.
                ifd0[34665] = NewItem(34665, 4, new byte[4]);
            }
            if (gps.Count > 0)
            {
                ifd0[34853] = NewItem(34853, 4, new byte[4]);
            }
            MemoryStream tiff = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tiff);
            // The header is II for little-endian, the magic number 42, and offset 8 to IFD0, which
            // starts right after this 8-byte header. Every offset is counted from the start of
            // this stream.
            w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 });
            // IFD0 must be written first, with the sub-IFDs after it. Each sub-IFD is placed at
            // the current end of the stream, and its offset is written back into IFD0's pointer
            // field.
            Dictionary<int, long> at = WriteIfd(w, ifd0);
            WriteSubIfd(w, at, 34665, exif);
            WriteSubIfd(w, at, 34853, gps);
            w.Flush();

            MemoryStream result = new MemoryStream();
            // The APP1 length counts its own 2 bytes plus the 6-byte Exif identifier and the TIFF
            // data. A 100-byte TIFF block gives 108, written big-endian as 00 6C.
            int length = 2 + 6 + (int)tiff.Length;
            result.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, (byte)(length >> 8), (byte)length }, 0, 6);
            result.Write(Encoding.ASCII.GetBytes("Exif\0\0"), 0, 6);
            tiff.WriteTo(result);
            // The rest of the encoder output, from the first byte after SOI or after the replaced
            // APP1, follows unchanged to the end.
            result.Write(j, rest, j.Length - rest);
            return result.ToArray();
        }

        /// <summary>
        /// IFD0 のポインタ欄に今の位置を書き、そこへ IFD を書く（空なら何もしない）
        /// </summary>
        private static void WriteSubIfd(BinaryWriter w, Dictionary<int, long> at, int pointer, SortedDictionary<int, PropertyItem> ifd)
        {
            // With no entries, neither the pointer tag nor this IFD exists, so at is never asked
            // for a missing key.
            if (ifd.Count == 0)
            {
                return;
            }
            // Writes the current end of the stream into the pointer's value field, then returns to
            // that end to append the IFD.
            long start = w.BaseStream.Position;
            w.BaseStream.Position = at[pointer];
            w.Write((uint)start);
            w.BaseStream.Position = start;
            WriteIfd(w, ifd);
        }

        // 型ごとの1値のバイト数（型番号 1～12）
        static readonly int[] typeSize = { 1, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

        /// <summary>
        /// IFD を今の位置に書き、4バイトを超える値はその後ろに置く。各項目の値欄の位置を返す。
        /// </summary>
        private static Dictionary<int, long> WriteIfd(BinaryWriter w, SortedDictionary<int, PropertyItem> ifd)
        {
            Dictionary<int, long> at = new Dictionary<int, long>();
            // Out-of-line values start after the 2-byte entry count, 12 bytes per entry and the
            // 4-byte next-IFD offset. An IFD at offset 8 with 3 entries puts its first large value
            // at 8 + 2 + 36 + 4 = 50.
            long data = w.BaseStream.Position + 2 + ifd.Count * 12 + 4;
            w.Write((ushort)ifd.Count);
            foreach (PropertyItem p in ifd.Values)
            {
                int len = p.Value.Length;
                w.Write((ushort)p.Id);
                w.Write((ushort)p.Type);
                // The count is in values, not bytes: a 4-byte ASCII string gives 4, and one 8-byte
                // rational gives 1.
                w.Write(len / typeSize[p.Type]);
                // Position of the 4-byte value field, kept so WriteSubIfd can patch pointer tags.
                at[p.Id] = w.BaseStream.Position;
                // Values of up to 4 bytes sit in the field itself, left-aligned and padded with
                // zeros.
                if (len <= 4)
                {
                    w.Write(p.Value);
                    w.Write(new byte[4 - len]);
                }
                else
                {
                    w.Write((uint)data);
                    // Each large value is padded to an even length so the next one starts on a
                    // word boundary; a 5-byte value advances data by 6.
                    data += len + len % 2;
                }
            }
            // A zero next-IFD offset means no further IFD follows, so no IFD1 thumbnail is
            // written.
            w.Write(0);
            // Large values are written in the same order and with the same padding as the offsets
            // reserved above, so each one lands where its entry points.
            foreach (PropertyItem p in ifd.Values)
            {
                if (p.Value.Length > 4)
                {
                    w.Write(p.Value);
                    w.Write(new byte[p.Value.Length % 2]);
                }
            }
            return at;
        }
    }
}
