/*
 * Builds cursors from bitmaps and writes cursors as .cur data, in both cases by saving an icon and
 * patching its header into cursor form. bitmapToCursor scales the bitmap to 32x32 and loads the
 * bytes back as a Cursor. WriteCursorToFile first renders the cursor onto a transparent bitmap of
 * its own size.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace FileListView
{
    /// <summary>
    /// ビットマップからカーソルを作り、.cur ファイルに書く
    /// </summary>
    public static class CustomCursor
    {
        /// <summary>
        /// 32x32 に縮めたビットマップのカーソル
        /// </summary>
        public static Cursor bitmapToCursor(Bitmap bmp, int hotX, int hotY)
        {
            // The bitmap is stretched to 32x32 without keeping its aspect ratio, and the hot spot
            // is taken as given, in 32x32 coordinates.
            return new Cursor(new MemoryStream(CursorBytes(new Bitmap(bmp, 32, 32), hotX, hotY)));
        }

        /// <summary>
        /// カーソルの絵とホットスポットを .cur 形式で書く
        /// </summary>
        public static void WriteCursorToFile(Cursor cursor, Stream stream)
        {
            Bitmap bmp = new Bitmap(cursor.Size.Width, cursor.Size.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                cursor.Draw(g, new Rectangle(Point.Empty, cursor.Size));
            }
            byte[] cur = CursorBytes(bmp, cursor.HotSpot.X, cursor.HotSpot.Y);
            // The caller owns the stream; it is written to but not closed.
            stream.Write(cur, 0, cur.Length);
        }

        // .ico と同じ形で、種別を 2 にし、プレーン数とビット数の欄にホットスポットを入れる
        private static byte[] CursorBytes(Bitmap bmp, int hotX, int hotY)
        {
            MemoryStream ms = new MemoryStream();
            // Offsets follow the icon layout: a 6-byte header, then the first 16-byte directory
            // entry, whose fields at 10 and 12 receive hotX and hotY low byte first. Only that
            // first entry is patched.
            Icon.FromHandle(bmp.GetHicon()).Save(ms);
            byte[] cur = ms.ToArray();
            cur[2] = 2;
            cur[10] = (byte)hotX;
            cur[11] = (byte)(hotX >> 8);
            cur[12] = (byte)hotY;
            cur[13] = (byte)(hotY >> 8);
            return cur;
        }
    }
}
