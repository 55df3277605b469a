/*
 * Main window of a file browser. The constructor builds the designer controls, then restores
 * window and panel layout and viewer options from the per-user application settings, unless the
 * first command-line argument contains "-init". Layout values are stored as "x,y" strings and
 * applied while the docked panels are undocked, and docking is put back afterwards. It then binds
 * the shell's small-icon list to both list views, caches the image decoders, hooks the folder
 * tree's expand and right-click events and fills the tree. Dispose calls ControlClear(true) before
 * releasing the designer components.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ExplorerTreeView;
using IWshRuntimeLibrary;
using IWshShortcutClass = IWshRuntimeLibrary.IWshShortcutClass;
using ICSharpCode.SharpZipLib.Zip;


namespace FileListView
{
	// <summary>
	// Form1 の概要の説明です。
	// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Temporary width and height given to the folder tree, panel1 and panel2 while they are
		/// undocked during layout restore; the saved sizes read afterwards replace it when a valid
		/// pair is stored.
		/// </summary>
		private const int nReadLineConstant =10;

		private System.Windows.Forms.Panel		MainPanel;
		private System.Windows.Forms.Splitter	splitter1;
		private System.Windows.Forms.ListView	FileListView;
		private System.Windows.Forms.ColumnHeader FileName;
		private System.Windows.Forms.ColumnHeader LastFileAccess;
		private System.Windows.Forms.ColumnHeader LastFileWrite;
		private System.Windows.Forms.ColumnHeader FileCreation;
		private System.Windows.Forms.ColumnHeader SystemAttribute;
		private System.Windows.Forms.ColumnHeader HiddenAttribute;
		private System.Windows.Forms.ColumnHeader ReadOnly;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader FileSize;
		private System.Windows.Forms.MainMenu			mainMenu1;
		private System.Windows.Forms.MenuItem			menuFile;
		private System.Windows.Forms.MenuItem			menuExit;
		private System.Windows.Forms.MenuItem			menuHelp;
		private System.Windows.Forms.MenuItem			menuAbout;
		private System.Windows.Forms.GroupBox			groupBox1;
		private System.Windows.Forms.MenuItem			menuView;
		private System.Windows.Forms.MenuItem			menuUpdate;
		private System.Windows.Forms.MenuItem			menuDelete;
		private System.Windows.Forms.MenuItem			menuNodeUpdate;
		private System.Windows.Forms.MenuItem			menuProperty;
		private System.Windows.Forms.ColumnHeader Archive;
		private System.Windows.Forms.ColumnHeader Compressed;
		private System.Windows.Forms.ColumnHeader Spares;
		private System.Windows.Forms.ColumnHeader Encrypt;
		private System.Windows.Forms.MenuItem menuReadOff;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuCOpen;
		private System.Windows.Forms.MenuItem menuCCopy;
		private System.Windows.Forms.MenuItem menuCMove;
		private System.Windows.Forms.MenuItem menuTrash;
		private System.Windows.Forms.MenuItem menuCDelete;
		private System.Windows.Forms.MenuItem menuMakeZip;
		private System.Windows.Forms.MenuItem menuUnZip;
		private System.Windows.Forms.MenuItem menuSendMail;
		private System.Windows.Forms.MenuItem menuMakeShortCut;
		private System.Windows.Forms.MenuItem menuRename;
		private System.Windows.Forms.MenuItem menuReadCut;
		private System.Windows.Forms.MenuItem menuEnlargeImage;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.PictureBox thumbBox;
		private System.Windows.Forms.RichTextBox summaryBox;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label FormatBox;
		private System.Windows.Forms.Label WidthBox;
		private System.Windows.Forms.Label HeightBox;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuMediaPlayer;
		private System.Windows.Forms.MenuItem menuWebBrouser;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.StatusBar StatusBar2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView ZipList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.MenuItem menuMakeFolder;
		private System.Windows.Forms.MenuItem menuDeleteFolder;
		private System.Windows.Forms.MenuItem menuTool;
		private System.Windows.Forms.MenuItem menuFileList;
		private System.Windows.Forms.MenuItem menuZipList;
		private System.Windows.Forms.ContextMenu contextMenu3;
		private System.Windows.Forms.MenuItem ImageConvertMenu;
		private System.Windows.Forms.Label CopyTextBox;
		private System.Windows.Forms.MenuItem menueImageEdit;
		private System.Windows.Forms.MenuItem MenuRotate90;
		private System.Windows.Forms.MenuItem MenuRotateLeft90;
		private System.Windows.Forms.MenuItem MenuRotate180;
		private System.Windows.Forms.MenuItem menuImageBitmapDrag;
		private System.Windows.Forms.MenuItem menuAcroReader;
		/// <summary>
		/// Filled once in the constructor from ImageCodecInfo.GetImageDecoders, so the installed
		/// GDI+ decoders are not queried again later.
		/// </summary>
		private ImageCodecInfo[] decoders;
		/// <summary>
		/// Defaults to true; the constructor overwrites it from the ImageEnlarge setting only when
		/// not started with -init.
		/// </summary>
		private bool bImageEnlarge = true;
		MemoryStream imageStream;
		Metafile myMetafile;
		Bitmap aViewBitmap;
		private string aTextFilePath = "";
		private string FolderPath = "";
		private bool bWebBrouser = true;
		/// <summary>
		/// Keeps its true default when started with -init, because the constructor reads
		/// UseMediaPlayer only on the settings path.
		/// </summary>
		private bool bMediaPlayer = true;
		private bool bWebBrouserOn;
		private bool bMediaPlayerOn;
		WebBrowser webBrowser1;
		object oDocument;
		private System.Windows.Forms.MenuItem menuItemFixedControlPanel;
		private System.Windows.Forms.MenuItem menuItem5;
		private SystemImageList.SysImageList sysilsSmall;
		private System.Windows.Forms.MenuItem menuInterporation;
		private System.Windows.Forms.MenuItem menuItpDefault;
		private System.Windows.Forms.MenuItem menuItpLow;
		private System.Windows.Forms.MenuItem menuItpHigh;
		private System.Windows.Forms.MenuItem menuItpNearest;
		private System.Windows.Forms.MenuItem menuItpLinear;
		private System.Windows.Forms.MenuItem menuItpHighLinear;
		private System.Windows.Forms.MenuItem menuItpBicubic;
		private System.Windows.Forms.MenuItem menuItpHighBicubic;
		private System.Windows.Forms.MenuItem menuDontDispDocument;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.Panel panel3;
		private System.Drawing.Drawing2D.InterpolationMode intpo;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuEmptyRecycleBin;
		private ExplorerTreeView.ExplorerTreeView FolderTreeView;
		private bool bBeforeXP;	// WindowsXP OS 以前
		private TextBox FileHeadTextBox;
		private System.Windows.Forms.MenuItem menuExif;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuDispComWindow;
		private megaBYTE.SendToMenuItem menuSendTo;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuPathCopy;
		private MenuItem menuSaveSettingValue;
		private MenuItem menuListFormat;
		private ExifTagNameUtil exiftag;

		/// <summary>
		/// Win32 call that releases an icon handle; it is declared here with DllImport because it
		/// is not part of the .NET library.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr handle);
		bool bSpecialFolderMode;
		bool bFixedControllPanelPath;
		bool bCompleted;
		private bool bDontDisplayDocumentContent;
		private FileSystemWatcher watcher;
		private int nAccessCount = -2;
		public Form1( string[] argv ) 
		{
			InitializeComponent();

			// Opens the per-user configuration (roaming plus local) only to learn where its file
			// would be.
			System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
			if (config != null) {
				// Upgrade runs only when no per-user config file exists, so settings already
				// stored for this user are left as they are.
				if (!File.Exists(config.FilePath)) {
					global::FileListView.Properties.Settings.Default.Upgrade();
				}
			}
			exiftag = new ExifTagNameUtil();

			// Only argv[0] is checked, and IndexOf matches "-init" anywhere in it, so "-init",
			// "--init" and "-initialize" all skip the saved-settings restore.
			bool bInitStart = false;
			if (argv != null && argv.Length > 0) {
				string arStart = argv[0];
				if (arStart.IndexOf("-init") >= 0) {
					bInitStart = true;
				}
			}
			// The RichTextBox drag handlers are attached here rather than in InitializeComponent.
			summaryBox.DragEnter += new DragEventHandler(summaryBox_DragEnter);
			summaryBox.DragDrop += new DragEventHandler(summaryBox_DragDrop);

			// Starts unchecked and stays unchecked with -init or when SaveSettingValue is false,
			// so the menu shows whether the layout was restored.
			menuSaveSettingValue.Checked = false;
			if (!bInitStart) {
				if (global::FileListView.Properties.Settings.Default.SaveSettingValue) {
					// Manual start position is needed, or the Location assigned below would be
					// ignored in favour of the default placement.
					StartPosition = System.Windows.Forms.FormStartPosition.Manual;
					menuSaveSettingValue.Checked = true;
					// The saved sizes are already auto-scaled, so the scaling that Load would apply
					// is done now, before they are set, and not again.
					ApplyAutoScaling();
					AutoScale = false;

					int nPosx = 0;
					int nPosy = 0;
					// A docked control gets its size and position from its container, so docking
					// is switched off while the saved values are applied and switched back on at
					// the end.
					MainPanel.Dock = DockStyle.None;
					FolderTreeView.Dock = DockStyle.None;
					FolderTreeView.Height = nReadLineConstant;
					FolderTreeView.Width = nReadLineConstant;
					// panel1 is docked at the bottom only for now; it is set to Fill once all
					// values are in place.
					panel1.Dock = DockStyle.Bottom;
					panel1.Width = nReadLineConstant;
					panel1.Height = nReadLineConstant;


					panel2.Width = nReadLineConstant;
					panel2.Height = nReadLineConstant;

					// The same Font object is given to the tree wrapper and to its inner tree view
					// so both render alike.
					FolderTreeView.Font = FolderTreeView.ActiveTreeView.Font = new Font("メイリオ", 9.75F, FontStyle.Regular);

					// Each stored value must split into exactly two integers. For example "120,45"
					// gives Point(120, 45), while "120" or "a,45" fails the check and the control
					// keeps its current value.
					string aWindowLocation = global::FileListView.Properties.Settings.Default.WindowLocation;
					if (!String.IsNullOrEmpty(aWindowLocation)) {
						string[] wls = aWindowLocation.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								this.Location = new Point(nPosx, nPosy);
							}
						}
					}

					string aWindowSize = global::FileListView.Properties.Settings.Default.WindowSize;
					if (!String.IsNullOrEmpty(aWindowSize)) {
						string[] wls = aWindowSize.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								// The stored size is applied as FormClosing saved it, so the window
								// keeps its size from one start to the next. MainPanel likewise.
								this.Size = new Size(nPosx, nPosy);
							}
						}
					}

					string aMainPanelLocation = global::FileListView.Properties.Settings.Default.MainPanelLocation;
					if (!String.IsNullOrEmpty(aMainPanelLocation)) {
						string[] wls = aMainPanelLocation.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								MainPanel.Location = new Point(nPosx, nPosy);
							}
						}
					}

					string aMainPanelSize = global::FileListView.Properties.Settings.Default.MainPanelSize;
					if (!String.IsNullOrEmpty(aMainPanelSize)) {
						string[] wls = aMainPanelSize.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								MainPanel.Size = new Size(nPosx, nPosy);
							}
						}
					}

					string aFolderTreeViewLocation = global::FileListView.Properties.Settings.Default.FolderTreeViewLocation;
					if (!String.IsNullOrEmpty(aFolderTreeViewLocation)) {
						string[] wls = aFolderTreeViewLocation.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								// The parsed pair only decides whether this block runs; both the
								// tree and its inner view are placed at (2, 0) whatever the stored
								// numbers are.
								FolderTreeView.Location = new Point(2, 0);
								FolderTreeView.ActiveTreeView.Location = new Point(2, 0);
							}
						}
					}

					string aFolderTreeViewSize = global::FileListView.Properties.Settings.Default.FolderTreeViewSize;
					if (!String.IsNullOrEmpty(aFolderTreeViewSize)) {
						string[] wls = aFolderTreeViewSize.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								// The inner tree view gets the same size as its wrapper so the two
								// stay in step.
								FolderTreeView.Size = new Size(nPosx, nPosy);
								FolderTreeView.ActiveTreeView.Size = new Size(nPosx, nPosy);
							}
						}
					}
					// The tree is docked Fill again before the panels are restored, so it resizes
					// with its container from here on.
					FolderTreeView.Dock = DockStyle.Fill;

					string aPanel2Location = global::FileListView.Properties.Settings.Default.Panel2Location;
					if (!String.IsNullOrEmpty(aPanel2Location)) {
						string[] wls = aPanel2Location.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								panel2.Location = new Point(nPosx, nPosy);
							}
						}
					}

					string aPanel2Size = global::FileListView.Properties.Settings.Default.Panel2Size;
					if (!String.IsNullOrEmpty(aPanel2Size)) {
						string[] wls = aPanel2Size.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								panel2.Size = new Size(nPosx, nPosy);
							}
						}
					}


					string aPanel1Location = global::FileListView.Properties.Settings.Default.Panel1Location;
					if (!String.IsNullOrEmpty(aPanel1Location)) {
						string[] wls = aPanel1Location.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								panel1.Location = new Point(nPosx, nPosy);
							}
						}
					}

					string aPanel1Size = global::FileListView.Properties.Settings.Default.Panel1Size;
					if (!String.IsNullOrEmpty(aPanel1Size)) {
						string[] wls = aPanel1Size.Split(',');
						if (wls != null && wls.Length == 2) {
							if (int.TryParse(wls[0], out nPosx) && int.TryParse(wls[1], out nPosy)) {
								panel1.Size = new Size(nPosx, nPosy);
							}
						}
					}

					// Docking is put back in this order: MainPanel on the left, panel2 along the
					// top, and panel1 filling what remains.
					MainPanel.Dock = DockStyle.Left;
					panel2.Dock = DockStyle.Top;
					panel1.Dock = DockStyle.Fill;
				}

				// Cleared first and set only when UseMediaPlayer is true, so the flag and the menu
				// check always agree.
				bMediaPlayer = menuMediaPlayer.Checked = false;
				if (global::FileListView.Properties.Settings.Default.UseMediaPlayer) {
					bMediaPlayer = menuMediaPlayer.Checked = true;
				}

				// Both branches restore the web-browser and Acrobat checks the same way. They
				// differ only in whether those two menus can be used: disabled when
				// DisplayDocumentContent is true, enabled otherwise.
				if (global::FileListView.Properties.Settings.Default.DisplayDocumentContent) {
					bDontDisplayDocumentContent = menuDontDispDocument.Checked = true;
					bWebBrouser = menuWebBrouser.Checked = global::FileListView.Properties.Settings.Default.UseWebBrowser;
					menuAcroReader.Checked = global::FileListView.Properties.Settings.Default.UseAdobeAcrobatReader;

					menuWebBrouser.Enabled = false;
					menuAcroReader.Enabled = false;

				} else {
					bDontDisplayDocumentContent = menuDontDispDocument.Checked = false;
					bWebBrouser = menuWebBrouser.Checked = global::FileListView.Properties.Settings.Default.UseWebBrowser;
					menuAcroReader.Checked = global::FileListView.Properties.Settings.Default.UseAdobeAcrobatReader;

					menuWebBrouser.Enabled = true;
					menuAcroReader.Enabled = true;
				}

				bImageEnlarge = menuEnlargeImage.Checked = true;
				if (!global::FileListView.Properties.Settings.Default.ImageEnlarge) {
					bImageEnlarge = menuEnlargeImage.Checked = false;
				}

				menuImageBitmapDrag.Checked = true;
				if (!global::FileListView.Properties.Settings.Default.ImageDragInBitmap) {
					menuImageBitmapDrag.Checked = false;
				}

				// All interpolation items are unchecked first, so at most one ends up checked.
				menuItpDefault.Checked = false;
				menuItpLow.Checked = false;
				menuItpHigh.Checked = false;
				menuItpNearest.Checked = false;
				menuItpLinear.Checked = false;
				menuItpHighLinear.Checked = false;
				menuItpBicubic.Checked = false;
				menuItpHighBicubic.Checked = false;

				// The stored index maps to the menu order shown in the switch; for example 6
				// checks the Bicubic item.
				int nValue = global::FileListView.Properties.Settings.Default.ImageInterpolation;
				switch(nValue) {
					case 0: 
						menuItpDefault.Checked = true;
						break;
					case 1: 
						menuItpLow.Checked = true;
						break;
					case 2: 
						menuItpHigh.Checked = true;
						break;
					case 3: 
						menuItpNearest.Checked = true;
						break;
					case 4: 
						menuItpLinear.Checked = true;
						break;
					case 5: 
						menuItpHighLinear.Checked = true;
						break;
					case 6: 
						menuItpBicubic.Checked = true;
						break;
					case 7: 
						menuItpHighBicubic.Checked = true;
						break;
					// An index above 7 falls back to the Default item, while a negative index
					// leaves every item unchecked.
					default:
						if (nValue > 7) {
							menuItpDefault.Checked = true;
						}
						break;
				}
				// Clicking the checked item raises its Click event, so whatever its handler does
				// to apply the mode runs now; if nothing is checked, no click happens.
				foreach (MenuItem mi in menuInterporation.MenuItems) {
					if (mi.Checked) mi.PerformClick();
				}

				// Cleared first and set only when ControlPanelAsSystem32 is true, keeping the flag
				// and the menu in agreement.
				bFixedControllPanelPath = menuItemFixedControlPanel.Checked = false;
				if (global::FileListView.Properties.Settings.Default.ControlPanelAsSystem32) {
					bFixedControllPanelPath = menuItemFixedControlPanel.Checked = true;
				}
			}

			Version v = new Version(System.Windows.Forms.Application.ProductVersion);
			CopyTextBox.Text = "©2004- サンプル工房　FileListView Ver." + v.Major + "." + v.Minor + "." + v.Build;

			// A single system small-icon list is shared by FileListView and ZipList, so shell icon
			// indexes mean the same in both.
			sysilsSmall = new SystemImageList.SysImageList(SystemImageList.SysImageListSize.smallIcons);
			SystemImageList.SysImageListHelper.SetListViewImageList(FileListView, sysilsSmall, false);
			SystemImageList.SysImageListHelper.SetListViewImageList(ZipList, sysilsSmall, false);

			decoders = ImageCodecInfo.GetImageDecoders();

			// The cast throws InvalidCastException if ActiveTreeView is not an
			// ExplorerTreeViewWnd.
			ExplorerTreeViewWnd explorerTreeViewWnd = (ExplorerTreeViewWnd)FolderTreeView.ActiveTreeView;
			// The tree's expand event is routed to the FolderTreeView_AfterSelect handler.
			explorerTreeViewWnd.expandEvent += new TreeviewExpandEventHandler(FolderTreeView_AfterSelect);
			explorerTreeViewWnd.rightMouseDownEvent += new RightMouseDownHandler(FolderTreeView_MouseDown);
			FillDirectoryTree();

			// Runs after FillDirectoryTree so the tree has nodes, and selects the first visible
			// one.
			FolderTreeView.ActiveTreeView.SelectedNode = FolderTreeView.ActiveTreeView.TopNode;

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only for an explicit Dispose, not when called from the
			// finalizer.
			if( disposing )
			{
				// ControlClear(true) runs before the designer components are disposed, while the
				// controls it works on still exist.
				ControlClear(true);
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class disposal always runs, whether or not disposing is true.
			base.Dispose( disposing );
		}
	}
}
