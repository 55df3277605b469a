// Stands in for Shell32 (Shell.Application and its special-folder namespaces).
// The Recycle Bin lists the user's freedesktop trash; the Control Panel lists the .cpl files of
// the system folder (Environment.SystemDirectory, or LocalApplicationData/System32 where that is
// empty, as under Mono).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyLib.Win32;

namespace Shell32
{
	public enum ShellSpecialFolderConstants { ssfCONTROLS = 3, ssfBITBUCKET = 10, ssfSYSTEM = 37 }

	public class Shell
	{
		public Folder NameSpace(object vDir)
		{
			ShellSpecialFolderConstants ssf = (ShellSpecialFolderConstants)vDir;
			if(ssf == ShellSpecialFolderConstants.ssfBITBUCKET)
				return new Folder(RecycleBin.Items().Select(p => new FolderItem(p, RecycleBin.OriginalName(p))));
			string dir = Environment.SystemDirectory;
			if(dir == "")
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "System32");
			string pattern = ssf == ShellSpecialFolderConstants.ssfCONTROLS ? "*.cpl" : "*";
			return new Folder(Directory.GetFiles(dir, pattern).Select(p => new FolderItem(p, Path.GetFileName(p))));
		}
	}

	public class Folder
	{
		private List<FolderItem> items;

		internal Folder(IEnumerable<FolderItem> items)
		{
			this.items = items.ToList();
		}

		public List<FolderItem> Items()
		{
			return items;
		}
	}

	public class FolderItem
	{
		internal FolderItem(string path, string name)
		{
			Path = path;
			Name = name;
			Size = File.Exists(path) ? new FileInfo(path).Length : 0;
			ModifyDate = File.GetLastWriteTime(path);
		}

		public string Path { get; private set; }
		public string Name { get; private set; }
		public long Size { get; private set; }
		public DateTime ModifyDate { get; private set; }
	}
}
