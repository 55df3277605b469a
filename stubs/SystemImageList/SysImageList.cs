// Stands in for the SystemImageList library (the shell's system image list): one small icon per kind of file.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SystemImageList
{
    public enum SysImageListSize
    {
        smallIcons
    }

    public enum ShellIconStateConstants
    {
        ShellIconStateNormal
    }

    /// <summary>
    /// ファイルの種類（拡張子とフォルダー）ごとの小さいアイコンの一覧
    /// </summary>
    public class SysImageList
    {
        internal readonly ImageList imageList = new ImageList();
        private readonly Dictionary<string, int> indexes = new Dictionary<string, int>();

        public SysImageList(SysImageListSize size)
        {
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
        }

        public int IconIndex(string path)
        {
            return IconIndex(path, false);
        }

        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            return IconIndex(path, forceLoadFromDisk, ShellIconStateConstants.ShellIconStateNormal);
        }

        /// <summary>
        /// Unlike the library, which asks the shell for each file's icon index, this draws one
        /// made-up icon per lowercase extension, or one shared by all folders, and ignores
        /// forceLoadFromDisk and iconState.
        /// </summary>
        public int IconIndex(string path, bool forceLoadFromDisk, ShellIconStateConstants iconState)
        {
            path = path.Replace('\\', '/');
            bool folder = Directory.Exists(path);
            string kind = folder ? "/" : Path.GetExtension(path).ToLowerInvariant();
            int index;
            if (!indexes.TryGetValue(kind, out index))
            {
                index = imageList.Images.Count;
                imageList.Images.Add(MakeIcon(folder, kind));
                indexes.Add(kind, index);
            }
            return index;
        }

        // フォルダーは黄色のフォルダー、ファイルは拡張子ごとの色の帯が付いた紙
        private static Bitmap MakeIcon(bool folder, string kind)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                if (folder)
                {
                    g.FillRectangle(Brushes.Goldenrod, 1, 2, 6, 3);
                    g.FillRectangle(Brushes.Gold, 1, 4, 14, 10);
                    g.DrawRectangle(Pens.DarkGoldenrod, 1, 4, 13, 9);
                }
                else
                {
                    int hash = kind.GetHashCode();
                    g.FillRectangle(Brushes.White, 3, 1, 10, 14);
                    g.DrawRectangle(Pens.Gray, 3, 1, 9, 13);
                    using (Brush band = new SolidBrush(Color.FromArgb(hash & 0xC0C0C0 | 0x303030 | unchecked((int)0xFF000000))))
                    {
                        g.FillRectangle(band, 4, 9, 8, 4);
                    }
                }
            }
            return bmp;
        }
    }

    public static class SysImageListHelper
    {
        // リストビューにイメージリストを設定する
        public static void SetListViewImageList(ListView listView, SysImageList sysImageList, bool forLargeIcons)
        {
            listView.SmallImageList = sysImageList.imageList;
        }
    }
}
