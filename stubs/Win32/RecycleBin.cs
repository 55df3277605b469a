// Stands in for the Windows recycle bin behind shell32: the user's freedesktop trash
// ((XDG_DATA_HOME or ~/.local/share)/Trash, files/NAME with info/NAME.trashinfo).
using System;
using System.IO;

namespace MyLib.Win32
{
	/// <summary>
	/// Put moves an item into Trash/files under the first free name and writes its escaped full
	/// path and local deletion time to the matching info entry, which OriginalName reads back and
	/// emptying removes.
	/// </summary>
	internal static class RecycleBin
	{
		static string Dir(string sub)
		{
			string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			if(string.IsNullOrEmpty(data))
				data = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local/share");
			return Path.Combine(data, "Trash", sub);
		}

		/// <summary>ゴミ箱の中身(Trash/files の項目)</summary>
		internal static string[] Items()
		{
			string files = Dir("files");
			return Directory.Exists(files) ? Directory.GetFileSystemEntries(files) : new string[0];
		}

		internal static string InfoPath(string item)
		{
			return Path.Combine(Dir("info"), Path.GetFileName(item) + ".trashinfo");
		}

		/// <summary>元のファイル名(.trashinfo の Path=)</summary>
		internal static string OriginalName(string item)
		{
			string info = InfoPath(item);
			if(File.Exists(info)) {
				foreach(string line in File.ReadAllLines(info)) {
					if(line.StartsWith("Path="))
						return Path.GetFileName(Uri.UnescapeDataString(line.Substring(5)));
				}
			}
			return Path.GetFileName(item);
		}

		/// <summary>ゴミ箱へ移動する。同名があれば name.2.ext, name.3.ext ...</summary>
		internal static void Put(string path)
		{
			path = Path.GetFullPath(path);
			Directory.CreateDirectory(Dir("files"));
			Directory.CreateDirectory(Dir("info"));
			string name = Path.GetFileName(path);
			for(int n = 2; File.Exists(InfoPath(name)) || File.Exists(Path.Combine(Dir("files"), name))
				|| Directory.Exists(Path.Combine(Dir("files"), name)); n++) {
				name = Path.GetFileNameWithoutExtension(path) + "." + n + Path.GetExtension(path);
			}
			API.Move(path, Path.Combine(Dir("files"), name));
			File.WriteAllText(InfoPath(name), "[Trash Info]\nPath=" + Uri.EscapeDataString(path).Replace("%2F", "/")
				+ "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
		}
	}
}
