// Stands in for the IconLib icon library (System.Drawing.IconLib), which is not served here:
// builds the images of a multi-size icon from a bitmap and writes them as a real .ico file.
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    // Only FromWin31 is used; every image is made as 32-bit ARGB.
    public enum IconOutputFormat { FromWin31 }

    public class MultiIcon
    {
        private readonly List<SingleIcon> icons = new List<SingleIcon>();

        public SingleIcon Add(string name)
        {
            SingleIcon si = new SingleIcon();
            icons.Add(si);
            return si;
        }
    }

    public class SingleIcon
    {
        // The sizes the IconSize dialog lists, in this order.
        public static readonly int[] Sizes = { 256, 96, 80, 72, 64, 60, 48, 40, 36, 32, 30, 24, 20, 16 };
        private readonly List<IconImage> images = new List<IconImage>();

        public IconImage this[int index] => images[index];

        public void CreateFrom(Bitmap bitmap, IconOutputFormat format)
        {
            images.Clear();
            foreach (int size in Sizes)
            {
                Bitmap b = new Bitmap(size, size, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(bitmap, 0, 0, size, size);
                }
                images.Add(new IconImage(b));
            }
        }

        public void Save(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                IconImage.Write(fs, images);
            }
        }
    }

    public class IconImage
    {
        private readonly Bitmap bitmap;

        internal IconImage(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        // Mono's Icon(Stream) skips 256x256 entries, so the icon is made from the bitmap itself.
        public Icon Icon => Icon.FromHandle(bitmap.GetHicon());

        // ICONDIR, one ICONDIRENTRY per image, then each image as a 32-bit DIB
        // (BITMAPINFOHEADER with double height, bottom-up BGRA rows, all-zero AND mask).
        internal static void Write(Stream stream, IList<IconImage> list)
        {
            BinaryWriter w = new BinaryWriter(stream);
            w.Write((ushort)0);
            w.Write((ushort)1);
            w.Write((ushort)list.Count);
            int offset = 6 + 16 * list.Count;
            foreach (IconImage ii in list)
            {
                int n = ii.bitmap.Width;
                int size = 40 + n * n * 4 + MaskStride(n) * n;
                w.Write((byte)(n & 0xFF));      // 256 is written as 0
                w.Write((byte)(n & 0xFF));
                w.Write((ushort)0);
                w.Write((ushort)1);
                w.Write((ushort)32);
                w.Write(size);
                w.Write(offset);
                offset += size;
            }
            foreach (IconImage ii in list)
            {
                int n = ii.bitmap.Width;
                w.Write(40);
                w.Write(n);
                w.Write(n * 2);
                w.Write((ushort)1);
                w.Write((ushort)32);
                w.Write(0);
                w.Write(n * n * 4 + MaskStride(n) * n);
                w.Write(0L);
                w.Write(0L);
                BitmapData bd = ii.bitmap.LockBits(new Rectangle(0, 0, n, n), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] row = new byte[n * 4];
                for (int y = n - 1; y >= 0; y--)
                {
                    Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                    w.Write(row);
                }
                ii.bitmap.UnlockBits(bd);
                w.Write(new byte[MaskStride(n) * n]);
            }
            w.Flush();
        }

        // AND mask rows: 1 bit a pixel, padded to 4 bytes
        private static int MaskStride(int n) => (n + 31) / 32 * 4;
    }
}
