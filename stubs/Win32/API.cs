// Stands in for MyLib.Win32 (P/Invoke wrappers of shell32/user32: SHFileOperation, the
// recycle bin functions, SendMessage) and their structs and flags.
// The file operations work on this machine's files; the recycle bin is the freedesktop trash.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MyLib.Win32
{
	public struct LVITEM
	{
		public int stateMask;
		public int state;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SHQUERYRBINFO
	{
		public int cbSize;
		public long i64NumItems;
	}

	public struct SHFILEOPSTRUCT
	{
		public IntPtr hwnd;
		public FOFunc wFunc;
		public FOFlags fFlags;
		public string pFrom;
		public string pTo;
		public string lpszProgressTitle;
	}

	public enum FOFunc { FO_MOVE = 1, FO_COPY = 2, FO_DELETE = 3, FO_RENAME = 4 }

	[Flags]
	public enum FOFlags { FOF_ALLOWUNDO = 0x40 }

	[Flags]
	public enum RecycleFlags { SHERB_NOCONFIRMATION = 1, SHERB_NOSOUND = 4 }

	public static class API
	{
		/// <summary>
		/// pFrom/pTo: NUL 区切り、空の項目(二重 NUL)で終わる Windows 形式のパスの並び。0 = 成功
		/// </summary>
		public static int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp)
		{
			try {
				string[] from = Paths(lpFileOp.pFrom), to = Paths(lpFileOp.pTo);
				for(int i = 0; i < from.Length; i++) {
					string src = from[i];
					if(lpFileOp.wFunc == FOFunc.FO_DELETE) {
						if((lpFileOp.fFlags & FOFlags.FOF_ALLOWUNDO) != 0)
							RecycleBin.Put(src);
						else
							Delete(src);
						continue;
					}
					// 宛先が複数なら i 番目、既存のフォルダーならその中へ
					string dst = to[Math.Min(i, to.Length - 1)];
					if(lpFileOp.wFunc != FOFunc.FO_RENAME && Directory.Exists(dst))
						dst = Path.Combine(dst, Path.GetFileName(src));
					if(lpFileOp.wFunc == FOFunc.FO_COPY)
						File.Copy(src, dst);
					else
						Move(src, dst);
				}
				return 0;
			} catch(Exception) {
				return 2;
			}
		}

		static void Delete(string path)
		{
			if(Directory.Exists(path))
				Directory.Delete(path, true);
			else
				File.Delete(path);
		}

		internal static void Move(string src, string dst)
		{
			if(Directory.Exists(src))
				Directory.Move(src, dst);
			else
				File.Move(src, dst);
		}

		// 最初の空の項目までを実パスにする
		static string[] Paths(string list)
		{
			return (list ?? "").Split('\0').TakeWhile(p => p != "").Select(p => p.Replace('\\', '/')).ToArray();
		}

		public static int SHQueryRecycleBin(string pszRootPath, ref SHQUERYRBINFO pSHQueryRBInfo)
		{
			pSHQueryRBInfo.i64NumItems = RecycleBin.Items().Length;
			return 0;
		}

		public static int SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, RecycleFlags dwFlags)
		{
			foreach(string p in RecycleBin.Items()) {
				Delete(p);
				File.Delete(RecycleBin.InfoPath(p));
			}
			return 0;
		}

		/// <summary>
		/// リストビューのオーバーレイ状態(0x102B)は Mono に相当がない: 何もしない
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref LVITEM lParam)
		{
			return 0;
		}
	}
}
