using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FileListView
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// フォーム１
	/// </summary>
	//--------------------------------------------------------------------------
	public partial class Form1 : Form
	{
		//----------------------------------------------------------------------
		/// <summary>
		/// コントロールの初期化
		/// </summary>
		//----------------------------------------------------------------------
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.MainPanel = new Panel();
			this.panel3 = new Panel();
			this.CopyTextBox = new Label();
			this.splitter1 = new Splitter();
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.groupBox2 = new GroupBox();
			this.HeightBox = new Label();
			this.WidthBox = new Label();
			this.FormatBox = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.thumbBox = new PictureBox();
			this.contextMenu3 = new ContextMenu();
			this.ImageConvertMenu = new MenuItem();
			this.menuExif = new MenuItem();
			this.menueImageEdit = new MenuItem();
			this.MenuRotate90 = new MenuItem();
			this.MenuRotateLeft90 = new MenuItem();
			this.MenuRotate180 = new MenuItem();
			this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
			this.contextMenu2 = new ContextMenu();
			this.menuMakeFolder = new MenuItem();
			this.menuDeleteFolder = new MenuItem();
			this.menuItem10 = new MenuItem();
			this.menuDispComWindow = new MenuItem();
			this.FileListView = new ListView();
			this.FileName = new ColumnHeader();
			this.FileSize = new ColumnHeader();
			this.LastFileAccess = new ColumnHeader();
			this.LastFileWrite = new ColumnHeader();
			this.FileCreation = new ColumnHeader();
			this.SystemAttribute = new ColumnHeader();
			this.HiddenAttribute = new ColumnHeader();
			this.ReadOnly = new ColumnHeader();
			this.Archive = new ColumnHeader();
			this.Compressed = new ColumnHeader();
			this.Encrypt = new ColumnHeader();
			this.Spares = new ColumnHeader();
			this.contextMenu1 = new ContextMenu();
			this.menuCOpen = new MenuItem();
			this.menuItem11 = new MenuItem();
			this.menuCCopy = new MenuItem();
			this.menuCMove = new MenuItem();
			this.menuTrash = new MenuItem();
			this.menuCDelete = new MenuItem();
			this.menuItem6 = new MenuItem();
			this.menuMakeZip = new MenuItem();
			this.menuUnZip = new MenuItem();
			this.menuItem9 = new MenuItem();
			this.menuSendTo = new megaBYTE.SendToMenuItem();
			this.menuSendMail = new MenuItem();
			this.menuItem13 = new MenuItem();
			this.menuMakeShortCut = new MenuItem();
			this.menuRename = new MenuItem();
			this.menuReadCut = new MenuItem();
			this.menuItem12 = new MenuItem();
			this.menuPathCopy = new MenuItem();
			this.imageList1 = new ImageList(this.components);
			this.mainMenu1 = new MainMenu(this.components);
			this.menuFile = new MenuItem();
			this.menuDelete = new MenuItem();
			this.menuReadOff = new MenuItem();
			this.menuItem3 = new MenuItem();
			this.menuSave = new MenuItem();
			this.menuSaveAs = new MenuItem();
			this.menuItem8 = new MenuItem();
			this.menuEmptyRecycleBin = new MenuItem();
			this.menuItem4 = new MenuItem();
			this.menuExit = new MenuItem();
			this.menuView = new MenuItem();
			this.menuUpdate = new MenuItem();
			this.menuNodeUpdate = new MenuItem();
			this.menuItem1 = new MenuItem();
			this.menuMediaPlayer = new MenuItem();
			this.menuDontDispDocument = new MenuItem();
			this.menuWebBrouser = new MenuItem();
			this.menuAcroReader = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.menuEnlargeImage = new MenuItem();
			this.menuProperty = new MenuItem();
			this.menuImageBitmapDrag = new MenuItem();
			this.menuInterporation = new MenuItem();
			this.menuItpDefault = new MenuItem();
			this.menuItpLow = new MenuItem();
			this.menuItpHigh = new MenuItem();
			this.menuItpNearest = new MenuItem();
			this.menuItpLinear = new MenuItem();
			this.menuItpHighLinear = new MenuItem();
			this.menuItpBicubic = new MenuItem();
			this.menuItpHighBicubic = new MenuItem();
			this.menuItem5 = new MenuItem();
			this.menuItemFixedControlPanel = new MenuItem();
			this.menuSaveSettingValue = new MenuItem();
			this.menuTool = new MenuItem();
			this.menuFileList = new MenuItem();
			this.menuZipList = new MenuItem();
			this.menuItem7 = new MenuItem();
			this.menuListFormat = new MenuItem();
			this.menuHelp = new MenuItem();
			this.menuAbout = new MenuItem();
			this.groupBox1 = new GroupBox();
			this.summaryBox = new RichTextBox();
			this.splitter2 = new Splitter();
			this.panel2 = new Panel();
			this.FileHeadTextBox = new TextBox();
			this.splitter3 = new Splitter();
			this.panel1 = new Panel();
			this.webBrowser1 = new WebBrowser();
			this.ZipList = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.StatusBar2 = new StatusBar();
			this.statusBarPanel2 = new StatusBarPanel();
			this.FolderTreeView = new ExplorerTreeView.ExplorerTreeView();
			this.MainPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((ISupportInitialize)(this.thumbBox)).BeginInit();
			((ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			//
			// MainPanel
			//
			this.MainPanel.BackColor = SystemColors.Control;
			this.MainPanel.Controls.Add(this.panel3);
			this.MainPanel.Controls.Add(this.CopyTextBox);
			this.MainPanel.Controls.Add(this.splitter1);
			this.MainPanel.Controls.Add(this.pictureBox1);
			this.MainPanel.Controls.Add(this.pictureBox2);
			this.MainPanel.Controls.Add(this.groupBox2);
			this.MainPanel.Controls.Add(this.thumbBox);
			this.MainPanel.Controls.Add(this.axWindowsMediaPlayer1);
			this.MainPanel.Dock = DockStyle.Left;
			this.MainPanel.Location = new Point(0, 0);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new Size(332, 484);
			this.MainPanel.TabIndex = 6;
			//
			// panel3
			//
			this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel3.Controls.Add(this.FolderTreeView);
			this.panel3.Location = new Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(329, 213);
			this.panel3.TabIndex = 26;
			//
			// CopyTextBox
			//
			this.CopyTextBox.AutoEllipsis = true;
			this.CopyTextBox.BorderStyle = BorderStyle.Fixed3D;
			this.CopyTextBox.Dock = DockStyle.Bottom;
			this.CopyTextBox.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.CopyTextBox.Location = new Point(2, 460);
			this.CopyTextBox.Name = "CopyTextBox";
			this.CopyTextBox.Size = new Size(330, 24);
			this.CopyTextBox.TabIndex = 1;
			this.CopyTextBox.Text = "label5";
			this.CopyTextBox.TextAlign = ContentAlignment.MiddleCenter;
			//
			// splitter1
			//
			this.splitter1.Location = new Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new Size(2, 484);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			//
			// pictureBox1
			//
			this.pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new Point(24, 516);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(339, 481);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 20;
			this.pictureBox1.TabStop = false;
			//
			// pictureBox2
			//
			this.pictureBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.pictureBox2.BackColor = Color.White;
			this.pictureBox2.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox2.Image = ((Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new Point(8, 355);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(76, 100);
			this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 20;
			this.pictureBox2.TabStop = false;
			//
			// groupBox2
			//
			this.groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.groupBox2.BackColor = Color.FromArgb(192, 192, 255);
			this.groupBox2.Controls.Add(this.HeightBox);
			this.groupBox2.Controls.Add(this.WidthBox);
			this.groupBox2.Controls.Add(this.FormatBox);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.FlatStyle = FlatStyle.System;
			this.groupBox2.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox2.ForeColor = Color.FromArgb(192, 0, 0);
			this.groupBox2.Location = new Point(3, 215);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(85, 140);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			//
			// HeightBox
			//
			this.HeightBox.BorderStyle = BorderStyle.Fixed3D;
			this.HeightBox.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.HeightBox.ForeColor = Color.Black;
			this.HeightBox.Location = new Point(15, 110);
			this.HeightBox.Name = "HeightBox";
			this.HeightBox.Size = new Size(56, 20);
			this.HeightBox.TabIndex = 5;
			this.HeightBox.TextAlign = ContentAlignment.MiddleRight;
			//
			// WidthBox
			//
			this.WidthBox.BorderStyle = BorderStyle.Fixed3D;
			this.WidthBox.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.WidthBox.ForeColor = Color.Black;
			this.WidthBox.Location = new Point(15, 73);
			this.WidthBox.Name = "WidthBox";
			this.WidthBox.Size = new Size(56, 20);
			this.WidthBox.TabIndex = 4;
			this.WidthBox.TextAlign = ContentAlignment.MiddleRight;
			//
			// FormatBox
			//
			this.FormatBox.BorderStyle = BorderStyle.Fixed3D;
			this.FormatBox.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.FormatBox.ForeColor = Color.Black;
			this.FormatBox.Location = new Point(15, 34);
			this.FormatBox.Name = "FormatBox";
			this.FormatBox.Size = new Size(56, 20);
			this.FormatBox.TabIndex = 3;
			this.FormatBox.TextAlign = ContentAlignment.MiddleLeft;
			//
			// label4
			//
			this.label4.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label4.ForeColor = Color.Blue;
			this.label4.Location = new Point(5, 90);
			this.label4.Name = "label4";
			this.label4.Size = new Size(76, 20);
			this.label4.TabIndex = 2;
			this.label4.Text = "高(ピクセル)";
			this.label4.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label3
			//
			this.label3.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label3.ForeColor = Color.Blue;
			this.label3.Location = new Point(5, 54);
			this.label3.Name = "label3";
			this.label3.Size = new Size(76, 20);
			this.label3.TabIndex = 1;
			this.label3.Text = "幅(ピクセル)";
			this.label3.TextAlign = ContentAlignment.MiddleCenter;
			//
			// label2
			//
			this.label2.Font = new Font("メイリオ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label2.ForeColor = Color.Blue;
			this.label2.Location = new Point(5, 15);
			this.label2.Name = "label2";
			this.label2.Size = new Size(76, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "フォーマット";
			this.label2.TextAlign = ContentAlignment.MiddleCenter;
			//
			// thumbBox
			//
			this.thumbBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.thumbBox.BorderStyle = BorderStyle.FixedSingle;
			this.thumbBox.ContextMenu = this.contextMenu3;
			this.thumbBox.Location = new Point(88, 215);
			this.thumbBox.Name = "thumbBox";
			this.thumbBox.Size = new Size(240, 240);
			this.thumbBox.TabIndex = 12;
			this.thumbBox.TabStop = false;
			this.thumbBox.Paint += new PaintEventHandler(this.thumbBox_Paint);
			this.thumbBox.MouseDown += new MouseEventHandler(this.thumbBox_MouseDown);
			//
			// contextMenu3
			//
			this.contextMenu3.MenuItems.AddRange(new MenuItem[] {
				this.ImageConvertMenu,
				this.menuExif,
				this.menueImageEdit});
			this.contextMenu3.Popup += new EventHandler(this.contextMenu3_Popup);
			//
			// ImageConvertMenu
			//
			this.ImageConvertMenu.Index = 0;
			this.ImageConvertMenu.Text = "画像フォーマット変換(&C)";
			this.ImageConvertMenu.Click += new EventHandler(this.ImageConvertMenu_Click);
			//
			// menuExif
			//
			this.menuExif.Index = 1;
			this.menuExif.Text = "画像情報表示(&E)";
			this.menuExif.Click += new EventHandler(this.menuExif_Click);
			//
			// menueImageEdit
			//
			this.menueImageEdit.Index = 2;
			this.menueImageEdit.MenuItems.AddRange(new MenuItem[] {
				this.MenuRotate90,
				this.MenuRotateLeft90,
				this.MenuRotate180});
			this.menueImageEdit.Text = "画像回転(&R)";
			this.menueImageEdit.Popup += new EventHandler(this.menueImageEdit_Popup);
			//
			// MenuRotate90
			//
			this.MenuRotate90.Index = 0;
			this.MenuRotate90.Text = "+90度回転";
			this.MenuRotate90.Click += new EventHandler(this.MenuRotate90_Click);
			//
			// MenuRotateLeft90
			//
			this.MenuRotateLeft90.Index = 1;
			this.MenuRotateLeft90.Text = "-90度回転";
			this.MenuRotateLeft90.Click += new EventHandler(this.MenuRotateLeft90_Click);
			//
			// MenuRotate180
			//
			this.MenuRotate180.Index = 2;
			this.MenuRotate180.Text = "180度回転";
			this.MenuRotate180.Click += new EventHandler(this.MenuRotate180_Click);
			//
			// axWindowsMediaPlayer1
			//
			this.axWindowsMediaPlayer1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.axWindowsMediaPlayer1.Enabled = true;
			this.axWindowsMediaPlayer1.Location = new Point(88, 219);
			this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
			this.axWindowsMediaPlayer1.OcxState = ((AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
			this.axWindowsMediaPlayer1.Size = new Size(240, 240);
			this.axWindowsMediaPlayer1.TabIndex = 0;
			this.axWindowsMediaPlayer1.Visible = false;
			//
			// contextMenu2
			//
			this.contextMenu2.MenuItems.AddRange(new MenuItem[] {
				this.menuMakeFolder,
				this.menuDeleteFolder,
				this.menuItem10,
				this.menuDispComWindow});
			this.contextMenu2.Popup += new EventHandler(this.contextMenu2_Popup);
			//
			// menuMakeFolder
			//
			this.menuMakeFolder.Index = 0;
			this.menuMakeFolder.Text = "フォルダーの作成(&F) ";
			this.menuMakeFolder.Click += new EventHandler(this.menuMakeFolder_Click);
			//
			// menuDeleteFolder
			//
			this.menuDeleteFolder.Index = 1;
			this.menuDeleteFolder.Text = "フォルダーの削除(&D)";
			this.menuDeleteFolder.Click += new EventHandler(this.menuDeleteFolder_Click);
			//
			// menuItem10
			//
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "-";
			//
			// menuDispComWindow
			//
			this.menuDispComWindow.Index = 3;
			this.menuDispComWindow.Text = "コマンドプロンプト(&C)";
			this.menuDispComWindow.Click += new EventHandler(this.menuDispComWindow_Click);
			//
			// FileListView
			//
			this.FileListView.AllowColumnReorder = true;
			this.FileListView.AllowDrop = true;
			this.FileListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.FileListView.BorderStyle = BorderStyle.FixedSingle;
			this.FileListView.Columns.AddRange(new ColumnHeader[] {
				this.FileName,
				this.FileSize,
				this.LastFileAccess,
				this.LastFileWrite,
				this.FileCreation,
				this.SystemAttribute,
				this.HiddenAttribute,
				this.ReadOnly,
				this.Archive,
				this.Compressed,
				this.Encrypt,
				this.Spares});
			this.FileListView.ContextMenu = this.contextMenu1;
			this.FileListView.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.FileListView.FullRowSelect = true;
			this.FileListView.HideSelection = false;
			this.FileListView.LabelWrap = false;
			this.FileListView.Location = new Point(0, 21);
			this.FileListView.Name = "FileListView";
			this.FileListView.Size = new Size(654, 433);
			this.FileListView.TabIndex = 1;
			this.FileListView.UseCompatibleStateImageBehavior = false;
			this.FileListView.View = View.Details;
			this.FileListView.ColumnClick += new ColumnClickEventHandler(this.FileListView_ColumnClick);
			this.FileListView.ItemDrag += new ItemDragEventHandler(this.FileListView_ItemDrag);
			this.FileListView.SelectedIndexChanged += new EventHandler(this.FileListView_SelectedIndexChanged);
			this.FileListView.DragDrop += new DragEventHandler(this.FileListView_DragDrop);
			this.FileListView.DragEnter += new DragEventHandler(this.FileListView_DragEnter);
			this.FileListView.DoubleClick += new EventHandler(this.FileListView_DoubleClick);
			this.FileListView.Leave += new EventHandler(this.FileListView_Leave);
			//
			// FileName
			//
			this.FileName.Text = "ファイル名";
			this.FileName.Width = 180;
			//
			// FileSize
			//
			this.FileSize.Text = "サイズ";
			this.FileSize.TextAlign = HorizontalAlignment.Right;
			this.FileSize.Width = 80;
			//
			// LastFileAccess
			//
			this.LastFileAccess.Text = "アクセス日";
			this.LastFileAccess.TextAlign = HorizontalAlignment.Center;
			this.LastFileAccess.Width = 90;
			//
			// LastFileWrite
			//
			this.LastFileWrite.Text = "更新日";
			this.LastFileWrite.TextAlign = HorizontalAlignment.Center;
			this.LastFileWrite.Width = 90;
			//
			// FileCreation
			//
			this.FileCreation.Text = "作成日";
			this.FileCreation.TextAlign = HorizontalAlignment.Center;
			this.FileCreation.Width = 90;
			//
			// SystemAttribute
			//
			this.SystemAttribute.Text = "システム属性";
			this.SystemAttribute.Width = 30;
			//
			// HiddenAttribute
			//
			this.HiddenAttribute.Text = "隠し属性";
			this.HiddenAttribute.Width = 30;
			//
			// ReadOnly
			//
			this.ReadOnly.Text = "読取専用属性";
			this.ReadOnly.Width = 30;
			//
			// Archive
			//
			this.Archive.Text = "アーカイブ";
			this.Archive.Width = 30;
			//
			// Compressed
			//
			this.Compressed.Text = "圧縮";
			this.Compressed.Width = 30;
			//
			// Encrypt
			//
			this.Encrypt.Text = "暗号化";
			this.Encrypt.Width = 30;
			//
			// Spares
			//
			this.Spares.Text = "スパース";
			this.Spares.Width = 30;
			//
			// contextMenu1
			//
			this.contextMenu1.MenuItems.AddRange(new MenuItem[] {
				this.menuCOpen,
				this.menuItem11,
				this.menuCCopy,
				this.menuCMove,
				this.menuTrash,
				this.menuCDelete,
				this.menuItem6,
				this.menuMakeZip,
				this.menuUnZip,
				this.menuItem9,
				this.menuSendTo,
				this.menuSendMail,
				this.menuItem13,
				this.menuMakeShortCut,
				this.menuRename,
				this.menuReadCut,
				this.menuItem12,
				this.menuPathCopy});
			this.contextMenu1.Popup += new EventHandler(this.contextMenu1_Popup);
			//
			// menuCOpen
			//
			this.menuCOpen.Index = 0;
			this.menuCOpen.Text = "関連付けされたアプリケーションで開く(&O)";
			this.menuCOpen.Click += new EventHandler(this.menuCOpen_Click);
			//
			// menuItem11
			//
			this.menuItem11.Index = 1;
			this.menuItem11.Text = "-";
			//
			// menuCCopy
			//
			this.menuCCopy.Index = 2;
			this.menuCCopy.Text = "コピー(&C)";
			this.menuCCopy.Click += new EventHandler(this.menuCCopy_Click);
			//
			// menuCMove
			//
			this.menuCMove.Index = 3;
			this.menuCMove.Text = "移動(&M)";
			this.menuCMove.Click += new EventHandler(this.menuCMove_Click);
			//
			// menuTrash
			//
			this.menuTrash.Index = 4;
			this.menuTrash.Text = "ゴミ箱へ移動(&T)";
			this.menuTrash.Click += new EventHandler(this.menuTrash_Click);
			//
			// menuCDelete
			//
			this.menuCDelete.Index = 5;
			this.menuCDelete.Text = "削除(&X)";
			this.menuCDelete.Click += new EventHandler(this.menuCDelete_Click);
			//
			// menuItem6
			//
			this.menuItem6.Index = 6;
			this.menuItem6.Text = "-";
			//
			// menuMakeZip
			//
			this.menuMakeZip.Index = 7;
			this.menuMakeZip.Text = "ZIPファイル作成(&Z)";
			this.menuMakeZip.Click += new EventHandler(this.menuMakeZip_Click);
			//
			// menuUnZip
			//
			this.menuUnZip.Index = 8;
			this.menuUnZip.Text = "ZIPファイル解凍(&V)";
			this.menuUnZip.Click += new EventHandler(this.menuUnZip_Click);
			//
			// menuItem9
			//
			this.menuItem9.Index = 9;
			this.menuItem9.Text = "-";
			//
			// menuSendTo
			//
			this.menuSendTo.EnableBitmap = true;
			this.menuSendTo.Index = 10;
			this.menuSendTo.Text = "送る(&S)";
			this.menuSendTo.Click += new EventHandler(this.menuSendTo_Click);
			//
			// menuSendMail
			//
			this.menuSendMail.Index = 11;
			this.menuSendMail.Text = "メールで送信(&M)";
			this.menuSendMail.Click += new EventHandler(this.menuSendMail_Click);
			//
			// menuItem13
			//
			this.menuItem13.Index = 12;
			this.menuItem13.Text = "-";
			//
			// menuMakeShortCut
			//
			this.menuMakeShortCut.Index = 13;
			this.menuMakeShortCut.Text = "デスクトップにショートカットを作成する(&D)";
			this.menuMakeShortCut.Click += new EventHandler(this.menuMakeShortCut_Click);
			//
			// menuRename
			//
			this.menuRename.Index = 14;
			this.menuRename.Text = "ファイル名の変更(&N)";
			this.menuRename.Click += new EventHandler(this.menuRename_Click);
			//
			// menuReadCut
			//
			this.menuReadCut.Index = 15;
			this.menuReadCut.Text = "読取属性を削除(&R)";
			this.menuReadCut.Click += new EventHandler(this.menuReadOff_Click);
			//
			// menuItem12
			//
			this.menuItem12.Index = 16;
			this.menuItem12.Text = "-";
			//
			// menuPathCopy
			//
			this.menuPathCopy.Index = 17;
			this.menuPathCopy.Text = "ファイルパスコピー(&F)";
			this.menuPathCopy.Click += new EventHandler(this.menuPathCopy_Click);
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] {
				this.menuFile,
				this.menuView,
				this.menuTool,
				this.menuHelp});
			//
			// menuFile
			//
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new MenuItem[] {
				this.menuDelete,
				this.menuReadOff,
				this.menuItem3,
				this.menuSave,
				this.menuSaveAs,
				this.menuItem8,
				this.menuEmptyRecycleBin,
				this.menuItem4,
				this.menuExit});
			this.menuFile.Text = "ファイル(&F)";
			this.menuFile.Popup += new EventHandler(this.menuFile_Popup);
			//
			// menuDelete
			//
			this.menuDelete.Index = 0;
			this.menuDelete.Text = "削除(&D)";
			this.menuDelete.Click += new EventHandler(this.menuDelete_Click);
			//
			// menuReadOff
			//
			this.menuReadOff.Index = 1;
			this.menuReadOff.Text = "読取属性を削除(&R)";
			this.menuReadOff.Click += new EventHandler(this.menuReadOff_Click);
			//
			// menuItem3
			//
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			//
			// menuSave
			//
			this.menuSave.Index = 3;
			this.menuSave.Text = "上書き保存(&S)";
			this.menuSave.Click += new EventHandler(this.menuSave_Click);
			//
			// menuSaveAs
			//
			this.menuSaveAs.Index = 4;
			this.menuSaveAs.Text = "名前をつけて保存(&A)";
			this.menuSaveAs.Click += new EventHandler(this.menuSaveAs_Click);
			//
			// menuItem8
			//
			this.menuItem8.Index = 5;
			this.menuItem8.Text = "-";
			//
			// menuEmptyRecycleBin
			//
			this.menuEmptyRecycleBin.Index = 6;
			this.menuEmptyRecycleBin.Text = "ゴミ箱を空にする(&E)";
			this.menuEmptyRecycleBin.Click += new EventHandler(this.menuEmptyRecycleBin_Click);
			//
			// menuItem4
			//
			this.menuItem4.Index = 7;
			this.menuItem4.Text = "-";
			//
			// menuExit
			//
			this.menuExit.Index = 8;
			this.menuExit.Text = "終了(&X)";
			this.menuExit.Click += new EventHandler(this.menuExit_Click);
			//
			// menuView
			//
			this.menuView.Index = 1;
			this.menuView.MenuItems.AddRange(new MenuItem[] {
				this.menuUpdate,
				this.menuNodeUpdate,
				this.menuItem1,
				this.menuMediaPlayer,
				this.menuDontDispDocument,
				this.menuWebBrouser,
				this.menuAcroReader,
				this.menuItem2,
				this.menuEnlargeImage,
				this.menuProperty,
				this.menuImageBitmapDrag,
				this.menuInterporation,
				this.menuItem5,
				this.menuItemFixedControlPanel,
				this.menuSaveSettingValue});
			this.menuView.Text = "表示(&V)";
			this.menuView.Popup += new EventHandler(this.menuView_Popup);
			//
			// menuUpdate
			//
			this.menuUpdate.Index = 0;
			this.menuUpdate.Text = "最新の情報に更新(&U)";
			this.menuUpdate.Click += new EventHandler(this.menuUpdate_Click);
			//
			// menuNodeUpdate
			//
			this.menuNodeUpdate.Index = 1;
			this.menuNodeUpdate.Text = "ノードの更新(&N)";
			this.menuNodeUpdate.Click += new EventHandler(this.menuNodeUpdate_Click);
			//
			// menuItem1
			//
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			//
			// menuMediaPlayer
			//
			this.menuMediaPlayer.Checked = true;
			this.menuMediaPlayer.Index = 3;
			this.menuMediaPlayer.RadioCheck = true;
			this.menuMediaPlayer.Text = "動画・音声再生にMediaPlayer使用(&M)";
			this.menuMediaPlayer.Click += new EventHandler(this.menuMediaPlayer_Click);
			//
			// menuDontDispDocument
			//
			this.menuDontDispDocument.Index = 4;
			this.menuDontDispDocument.RadioCheck = true;
			this.menuDontDispDocument.Text = "プレーンテキスト以外のドキュメント内容を非表示(&S)";
			this.menuDontDispDocument.Click += new EventHandler(this.menuDontDispDocument_Click);
			//
			// menuWebBrouser
			//
			this.menuWebBrouser.Checked = true;
			this.menuWebBrouser.Index = 5;
			this.menuWebBrouser.RadioCheck = true;
			this.menuWebBrouser.Text = "ドキュメント表示にWebBrowser使用(&W)";
			this.menuWebBrouser.Click += new EventHandler(this.menuWebBrouser_Click);
			//
			// menuAcroReader
			//
			this.menuAcroReader.Index = 6;
			this.menuAcroReader.Text = "PDFファイルをAcroBatReaderで表示する(&A)";
			this.menuAcroReader.Click += new EventHandler(this.menuAcroReader_Click);
			//
			// menuItem2
			//
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "-";
			//
			// menuEnlargeImage
			//
			this.menuEnlargeImage.Checked = true;
			this.menuEnlargeImage.Index = 8;
			this.menuEnlargeImage.RadioCheck = true;
			this.menuEnlargeImage.Text = "描画サイズより小さい画像を拡大表示する(&E)";
			this.menuEnlargeImage.Click += new EventHandler(this.menuEnlargeImage_Click);
			//
			// menuProperty
			//
			this.menuProperty.Enabled = false;
			this.menuProperty.Index = 9;
			this.menuProperty.Text = "プロパティの表示(&P)";
			this.menuProperty.Visible = false;
			this.menuProperty.Click += new EventHandler(this.menuProperty_Click);
			//
			// menuImageBitmapDrag
			//
			this.menuImageBitmapDrag.Index = 10;
			this.menuImageBitmapDrag.Text = "画像をビットマップとしてドラッグアンドドロップする。";
			this.menuImageBitmapDrag.Click += new EventHandler(this.menuImageBitmapDrag_Click);
			//
			// menuInterporation
			//
			this.menuInterporation.Index = 11;
			this.menuInterporation.MenuItems.AddRange(new MenuItem[] {
				this.menuItpDefault,
				this.menuItpLow,
				this.menuItpHigh,
				this.menuItpNearest,
				this.menuItpLinear,
				this.menuItpHighLinear,
				this.menuItpBicubic,
				this.menuItpHighBicubic});
			this.menuInterporation.Text = "表示画像縮小拡大時の補間方法設定(&I)";
			//
			// menuItpDefault
			//
			this.menuItpDefault.Checked = true;
			this.menuItpDefault.Index = 0;
			this.menuItpDefault.Text = "デフォールト";
			this.menuItpDefault.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpLow
			//
			this.menuItpLow.Index = 1;
			this.menuItpLow.Text = "低";
			this.menuItpLow.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpHigh
			//
			this.menuItpHigh.Index = 2;
			this.menuItpHigh.Text = "高";
			this.menuItpHigh.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpNearest
			//
			this.menuItpNearest.Index = 3;
			this.menuItpNearest.Text = "ニアレストネイバ―";
			this.menuItpNearest.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpLinear
			//
			this.menuItpLinear.Index = 4;
			this.menuItpLinear.Text = "リニア";
			this.menuItpLinear.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpHighLinear
			//
			this.menuItpHighLinear.Index = 5;
			this.menuItpHighLinear.Text = "高品質リニア";
			this.menuItpHighLinear.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpBicubic
			//
			this.menuItpBicubic.Index = 6;
			this.menuItpBicubic.Text = "バイキュービック";
			this.menuItpBicubic.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItpHighBicubic
			//
			this.menuItpHighBicubic.Index = 7;
			this.menuItpHighBicubic.Text = "高品質バイキュービック";
			this.menuItpHighBicubic.Click += new EventHandler(this.menuItpLow_Click);
			//
			// menuItem5
			//
			this.menuItem5.Index = 12;
			this.menuItem5.Text = "-";
			//
			// menuItemFixedControlPanel
			//
			this.menuItemFixedControlPanel.Index = 13;
			this.menuItemFixedControlPanel.RadioCheck = true;
			this.menuItemFixedControlPanel.Text = "コントロールパネルのフォルダーをSystem32として処理する";
			this.menuItemFixedControlPanel.Click += new EventHandler(this.menuItemFixedControlPanel_Click);
			//
			// menuSaveSettingValue
			//
			this.menuSaveSettingValue.Index = 14;
			this.menuSaveSettingValue.RadioCheck = true;
			this.menuSaveSettingValue.Text = "次回起動時に終了時のウィンドウレイアウトを復元する(&S)";
			this.menuSaveSettingValue.Click += new EventHandler(this.menuSaveSettingValue_Click);
			//
			// menuTool
			//
			this.menuTool.Index = 2;
			this.menuTool.MenuItems.AddRange(new MenuItem[] {
				this.menuFileList,
				this.menuZipList,
				this.menuItem7,
				this.menuListFormat});
			this.menuTool.Text = "リスト(&L)";
			this.menuTool.Popup += new EventHandler(this.menuTool_Popup);
			//
			// menuFileList
			//
			this.menuFileList.Index = 0;
			this.menuFileList.Text = "ファイルリストの作成(&L)";
			this.menuFileList.Click += new EventHandler(this.menuFileList_Click);
			//
			// menuZipList
			//
			this.menuZipList.Index = 1;
			this.menuZipList.Text = "Zip書庫リストの作成(&Z)";
			this.menuZipList.Click += new EventHandler(this.menuZipList_Click);
			//
			// menuItem7
			//
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "-";
			//
			// menuListFormat
			//
			this.menuListFormat.Index = 3;
			this.menuListFormat.Text = "出力フォーマット設定(&D)";
			this.menuListFormat.Click += new EventHandler(this.menuListFormat_Click);
			//
			// menuHelp
			//
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new MenuItem[] {
				this.menuAbout});
			this.menuHelp.Text = "ヘルプ(&H)";
			//
			// menuAbout
			//
			this.menuAbout.Index = 0;
			this.menuAbout.Text = "FileListViewについて(&A)";
			this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
			//
			// groupBox1
			//
			this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBox1.BackColor = Color.Gray;
			this.groupBox1.Location = new Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(1014, 3);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			//
			// summaryBox
			//
			this.summaryBox.AllowDrop = true;
			this.summaryBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.summaryBox.BackColor = SystemColors.ControlLightLight;
			this.summaryBox.EnableAutoDragDrop = true;
			this.summaryBox.ImeMode = ImeMode.Off;
			this.summaryBox.Location = new Point(0, 4);
			this.summaryBox.Name = "summaryBox";
			this.summaryBox.Size = new Size(654, 0);
			this.summaryBox.TabIndex = 18;
			this.summaryBox.TabStop = false;
			this.summaryBox.Text = "";
			//
			// splitter2
			//
			this.splitter2.Location = new Point(332, 0);
			this.splitter2.MinSize = 100;
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new Size(2, 484);
			this.splitter2.TabIndex = 26;
			this.splitter2.TabStop = false;
			//
			// panel2
			//
			this.panel2.BorderStyle = BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.FileListView);
			this.panel2.Controls.Add(this.FileHeadTextBox);
			this.panel2.Dock = DockStyle.Top;
			this.panel2.Location = new Point(334, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(666, 456);
			this.panel2.TabIndex = 1;
			//
			// FileHeadTextBox
			//
			this.FileHeadTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.FileHeadTextBox.BackColor = Color.Blue;
			this.FileHeadTextBox.BorderStyle = BorderStyle.None;
			this.FileHeadTextBox.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.FileHeadTextBox.ForeColor = SystemColors.InactiveBorder;
			this.FileHeadTextBox.Location = new Point(0, 0);
			this.FileHeadTextBox.Name = "FileHeadTextBox";
			this.FileHeadTextBox.ReadOnly = true;
			this.FileHeadTextBox.ScrollBars = ScrollBars.Horizontal;
			this.FileHeadTextBox.Size = new Size(662, 23);
			this.FileHeadTextBox.TabIndex = 1;
			this.FileHeadTextBox.TextAlign = HorizontalAlignment.Center;
			this.FileHeadTextBox.TextChanged += new EventHandler(this.FileHeadTextBox_TextChanged);
			//
			// splitter3
			//
			this.splitter3.Dock = DockStyle.Top;
			this.splitter3.Location = new Point(334, 456);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new Size(666, 2);
			this.splitter3.TabIndex = 28;
			this.splitter3.TabStop = false;
			//
			// panel1
			//
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.webBrowser1);
			this.panel1.Controls.Add(this.ZipList);
			this.panel1.Controls.Add(this.summaryBox);
			this.panel1.Controls.Add(this.StatusBar2);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.ForeColor = Color.Black;
			this.panel1.Location = new Point(334, 458);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(666, 26);
			this.panel1.TabIndex = 29;
			//
			// webBrowser1
			//
			this.webBrowser1.AllowWebBrowserDrop = false;
			this.webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.webBrowser1.CausesValidation = false;
			this.webBrowser1.Location = new Point(0, 0);
			this.webBrowser1.MinimumSize = new Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScriptErrorsSuppressed = true;
			this.webBrowser1.Size = new Size(652, 20);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.Visible = false;
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			this.webBrowser1.FileDownload += new EventHandler(this.webBrowser1_FileDownload);
			this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
			this.webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
			//
			// ZipList
			//
			this.ZipList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ZipList.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5});
			this.ZipList.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.ZipList.ForeColor = Color.Black;
			this.ZipList.GridLines = true;
			this.ZipList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.ZipList.Location = new Point(0, 2);
			this.ZipList.MultiSelect = false;
			this.ZipList.Name = "ZipList";
			this.ZipList.Size = new Size(654, 0);
			this.ZipList.Sorting = SortOrder.Ascending;
			this.ZipList.TabIndex = 31;
			this.ZipList.UseCompatibleStateImageBehavior = false;
			this.ZipList.View = View.Details;
			this.ZipList.Visible = false;
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "ZIP書庫内ファイル名";
			this.columnHeader1.Width = 250;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "ファイルサイズ";
			this.columnHeader2.TextAlign = HorizontalAlignment.Right;
			this.columnHeader2.Width = 100;
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "圧縮サイズ";
			this.columnHeader3.TextAlign = HorizontalAlignment.Right;
			this.columnHeader3.Width = 100;
			//
			// columnHeader4
			//
			this.columnHeader4.Text = "日  付";
			this.columnHeader4.TextAlign = HorizontalAlignment.Center;
			this.columnHeader4.Width = 120;
			//
			// columnHeader5
			//
			this.columnHeader5.Text = "時間";
			this.columnHeader5.TextAlign = HorizontalAlignment.Right;
			this.columnHeader5.Width = 50;
			//
			// StatusBar2
			//
			this.StatusBar2.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.StatusBar2.Location = new Point(0, -3);
			this.StatusBar2.Name = "StatusBar2";
			this.StatusBar2.Panels.AddRange(new StatusBarPanel[] {
				this.statusBarPanel2});
			this.StatusBar2.ShowPanels = true;
			this.StatusBar2.Size = new Size(662, 25);
			this.StatusBar2.TabIndex = 1;
			//
			// statusBarPanel2
			//
			this.statusBarPanel2.AutoSize = StatusBarPanelAutoSize.Spring;
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Width = 645;
			//
			// FolderTreeView
			//
			this.FolderTreeView.AllowDrop = true;
			this.FolderTreeView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.FolderTreeView.BorderStyle = BorderStyle.FixedSingle;
			this.FolderTreeView.Dock = DockStyle.Fill;
			this.FolderTreeView.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.FolderTreeView.Location = new Point(0, 0);
			this.FolderTreeView.Margin = new Padding(5, 10, 5, 10);
			this.FolderTreeView.Name = "FolderTreeView";
			this.FolderTreeView.Size = new Size(329, 213);
			this.FolderTreeView.TabIndex = 0;
			//
			// Form1
			//
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(1000, 484);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.MainPanel);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new Size(500, 300);
			this.Name = "Form1";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ファイル属性一覧表示";
			this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
			this.MainPanel.ResumeLayout(false);
			this.MainPanel.PerformLayout();
			this.panel3.ResumeLayout(false);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((ISupportInitialize)(this.thumbBox)).EndInit();
			((ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
