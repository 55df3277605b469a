// Stands in for the SystemImageList library (the shell's system image list): one small icon per kind of file.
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
    /// ファイルの種類ごとのアイコン一覧
    /// </summary>
    public class SysImageList
    {
        internal readonly ImageList imageList = new ImageList();

        public SysImageList(SysImageListSize size)
        {
        }

        public int IconIndex(string path)
        {
            return IconIndex(path, false);
        }

        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            return IconIndex(path, forceLoadFromDisk, ShellIconStateConstants.ShellIconStateNormal);
        }

        public int IconIndex(string path, bool forceLoadFromDisk, ShellIconStateConstants iconState)
        {
            return 0;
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
