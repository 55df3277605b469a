// Stands in for IWshRuntimeLibrary (Windows Script Host's WshShell and its shortcuts).
// Save() writes a real shell link (.lnk, MS-SHLLINK) holding the target, working folder,
// description, icon location, show command and hotkey.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	public class WshShell
	{
		/// <summary>
		/// Any path is accepted here, while WSH's CreateShortcut rejects one not ending in .lnk or
		/// .url.
		/// </summary>
		public object CreateShortcut(string PathLink)
		{
			return new IWshShortcutClass(PathLink);
		}
	}

	public class WshShellClass : WshShell
	{
	}

	public class WshShortcut
	{
		private string fullName;

		internal WshShortcut(string pathLink)
		{
			// Backslashes become forward slashes here and in Save, so stored paths use /
			// separators, whereas WSH keeps Windows paths.
			fullName = pathLink.Replace('\\', '/');
		}

		public string TargetPath { get; set; }
		public int WindowStyle { get; set; }
		public string Hotkey { get; set; }
		public string IconLocation { get; set; }
		public string Description { get; set; }
		public string WorkingDirectory { get; set; }

		public void Save()
		{
			string target = TargetPath.Replace('\\', '/');
			// "パス, 番号" をアイコンのパスと番号に分ける
			string icon = IconLocation.Replace('\\', '/');
			int iconIndex = 0, comma = icon.LastIndexOf(',');
			if(comma >= 0 && int.TryParse(icon.Substring(comma + 1).Trim(), out iconIndex))
				icon = icon.Substring(0, comma).Trim();
			FileInfo info = new FileInfo(target);

			using(BinaryWriter w = new BinaryWriter(File.Create(fullName))) {
				// ShellLinkHeader: HasName | HasRelativePath | HasWorkingDir | HasIconLocation | IsUnicode
				w.Write(0x4C);
				w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
				w.Write(0x04 | 0x08 | 0x10 | 0x40 | 0x80);
				w.Write(info.Exists ? (int)info.Attributes : 0);
				foreach(DateTime t in new[] { info.CreationTimeUtc, info.LastAccessTimeUtc, info.LastWriteTimeUtc })
					w.Write(info.Exists ? t.ToFileTimeUtc() : 0L);
				w.Write(info.Exists ? (int)info.Length : 0);
				w.Write(iconIndex);
				w.Write(WindowStyle);
				w.Write(HotkeyValue());
				w.Write(new byte[10]);
				// StringData: 説明、ターゲット、作業フォルダー、アイコン
				foreach(string s in new[] { Description, target, WorkingDirectory.Replace('\\', '/'), icon }) {
					w.Write((short)s.Length);
					w.Write(Encoding.Unicode.GetBytes(s));
				}
				w.Write(0);  // TerminalBlock
			}
		}

		// "CTRL+SHIFT+F" -> 下位バイト 仮想キー、上位バイト SHIFT=1 CTRL=2 ALT=4
		private short HotkeyValue()
		{
			int value = 0;
			foreach(string part in (Hotkey ?? "").ToUpperInvariant().Split('+')) {
				if(part == "SHIFT")
					value |= 0x100;
				else if(part == "CTRL")
					value |= 0x200;
				else if(part == "ALT")
					value |= 0x400;
				else if(part.Length == 1)
					value |= part[0];
			}
			return (short)value;
		}
	}

	public class IWshShortcutClass : WshShortcut
	{
		internal IWshShortcutClass(string pathLink) : base(pathLink)
		{
		}
	}
}
