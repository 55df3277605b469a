using FileListView;

namespace FileListView
{
    partial class PathCopyDialog
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button ExecuteButton;
        private System.Windows.Forms.RadioButton FullPathRadio;
        private System.Windows.Forms.GroupBox PathDispGroupBpx;
        private System.Windows.Forms.RadioButton ExtRadio;
        private System.Windows.Forms.RadioButton FileNameNoExtRadio;
        private System.Windows.Forms.RadioButton FileNameRadui;
        private System.Windows.Forms.RadioButton FolderRadio;
        private System.Windows.Forms.RadioButton FullPathNoExt;
        private System.Windows.Forms.GroupBox CorrectGroupBox;
        private System.Windows.Forms.CheckBox SmallCheckBox;
        private System.Windows.Forms.CheckBox BigCheckBox;
        private System.Windows.Forms.CheckBox DoubleCheckBox;
        private System.Windows.Forms.CheckBox SepCheckBox;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        ///  コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.ExecuteButton = new System.Windows.Forms.Button();
            this.FullPathRadio = new System.Windows.Forms.RadioButton();
            this.PathDispGroupBpx = new System.Windows.Forms.GroupBox();
            this.ExtRadio = new System.Windows.Forms.RadioButton();
            this.FileNameNoExtRadio = new System.Windows.Forms.RadioButton();
            this.FileNameRadui = new System.Windows.Forms.RadioButton();
            this.FolderRadio = new System.Windows.Forms.RadioButton();
            this.FullPathNoExt = new System.Windows.Forms.RadioButton();
            this.CorrectGroupBox = new System.Windows.Forms.GroupBox();
            this.SmallCheckBox = new System.Windows.Forms.CheckBox();
            this.BigCheckBox = new System.Windows.Forms.CheckBox();
            this.DoubleCheckBox = new System.Windows.Forms.CheckBox();
            this.SepCheckBox = new System.Windows.Forms.CheckBox();
            this.PathDispGroupBpx.SuspendLayout();
            this.CorrectGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(494, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "選択したファイルのパスをクリップボードにコピーします。";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ReturnButton
            // 
            this.ReturnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(27, 338);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 1;
            this.ReturnButton.Text = "中　止";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // ExecuteButton
            // 
            this.ExecuteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ExecuteButton.Location = new System.Drawing.Point(395, 338);
            this.ExecuteButton.Name = "ExecuteButton";
            this.ExecuteButton.Size = new System.Drawing.Size(75, 23);
            this.ExecuteButton.TabIndex = 1;
            this.ExecuteButton.Text = "コピー実行";
            this.ExecuteButton.UseVisualStyleBackColor = true;
            this.ExecuteButton.Click += new System.EventHandler(this.ExecuteButton_Click);
            // 
            // FullPathRadio
            // 
            this.FullPathRadio.AutoEllipsis = true;
            this.FullPathRadio.Location = new System.Drawing.Point(23, 18);
            this.FullPathRadio.Name = "FullPathRadio";
            this.FullPathRadio.Size = new System.Drawing.Size(414, 26);
            this.FullPathRadio.TabIndex = 2;
            this.FullPathRadio.TabStop = true;
            this.FullPathRadio.UseVisualStyleBackColor = true;
            // 
            // PathDispGroupBpx
            // 
            this.PathDispGroupBpx.Controls.Add(this.ExtRadio);
            this.PathDispGroupBpx.Controls.Add(this.FileNameNoExtRadio);
            this.PathDispGroupBpx.Controls.Add(this.FileNameRadui);
            this.PathDispGroupBpx.Controls.Add(this.FolderRadio);
            this.PathDispGroupBpx.Controls.Add(this.FullPathNoExt);
            this.PathDispGroupBpx.Controls.Add(this.FullPathRadio);
            this.PathDispGroupBpx.Location = new System.Drawing.Point(27, 21);
            this.PathDispGroupBpx.Name = "PathDispGroupBpx";
            this.PathDispGroupBpx.Size = new System.Drawing.Size(443, 212);
            this.PathDispGroupBpx.TabIndex = 3;
            this.PathDispGroupBpx.TabStop = false;
            this.PathDispGroupBpx.Text = "パス候補";
            // 
            // ExtRadio
            // 
            this.ExtRadio.AutoEllipsis = true;
            this.ExtRadio.Location = new System.Drawing.Point(23, 178);
            this.ExtRadio.Name = "ExtRadio";
            this.ExtRadio.Size = new System.Drawing.Size(414, 26);
            this.ExtRadio.TabIndex = 2;
            this.ExtRadio.TabStop = true;
            this.ExtRadio.UseVisualStyleBackColor = true;
            // 
            // FileNameNoExtRadio
            // 
            this.FileNameNoExtRadio.AutoEllipsis = true;
            this.FileNameNoExtRadio.Location = new System.Drawing.Point(23, 146);
            this.FileNameNoExtRadio.Name = "FileNameNoExtRadio";
            this.FileNameNoExtRadio.Size = new System.Drawing.Size(414, 26);
            this.FileNameNoExtRadio.TabIndex = 2;
            this.FileNameNoExtRadio.TabStop = true;
            this.FileNameNoExtRadio.UseVisualStyleBackColor = true;
            // 
            // FileNameRadui
            // 
            this.FileNameRadui.AutoEllipsis = true;
            this.FileNameRadui.Location = new System.Drawing.Point(23, 114);
            this.FileNameRadui.Name = "FileNameRadui";
            this.FileNameRadui.Size = new System.Drawing.Size(414, 26);
            this.FileNameRadui.TabIndex = 2;
            this.FileNameRadui.TabStop = true;
            this.FileNameRadui.UseVisualStyleBackColor = true;
            // 
            // FolderRadio
            // 
            this.FolderRadio.AutoEllipsis = true;
            this.FolderRadio.Location = new System.Drawing.Point(23, 82);
            this.FolderRadio.Name = "FolderRadio";
            this.FolderRadio.Size = new System.Drawing.Size(414, 26);
            this.FolderRadio.TabIndex = 2;
            this.FolderRadio.TabStop = true;
            this.FolderRadio.UseVisualStyleBackColor = true;
            // 
            // FullPathNoExt
            // 
            this.FullPathNoExt.AutoEllipsis = true;
            this.FullPathNoExt.Location = new System.Drawing.Point(23, 50);
            this.FullPathNoExt.Name = "FullPathNoExt";
            this.FullPathNoExt.Size = new System.Drawing.Size(414, 26);
            this.FullPathNoExt.TabIndex = 2;
            this.FullPathNoExt.TabStop = true;
            this.FullPathNoExt.UseVisualStyleBackColor = true;
            // 
            // CorrectGroupBox
            // 
            this.CorrectGroupBox.Controls.Add(this.SmallCheckBox);
            this.CorrectGroupBox.Controls.Add(this.BigCheckBox);
            this.CorrectGroupBox.Controls.Add(this.DoubleCheckBox);
            this.CorrectGroupBox.Controls.Add(this.SepCheckBox);
            this.CorrectGroupBox.Location = new System.Drawing.Point(27, 239);
            this.CorrectGroupBox.Name = "CorrectGroupBox";
            this.CorrectGroupBox.Size = new System.Drawing.Size(443, 84);
            this.CorrectGroupBox.TabIndex = 4;
            this.CorrectGroupBox.TabStop = false;
            this.CorrectGroupBox.Text = "文字列整形";
            // 
            // SmallCheckBox
            // 
            this.SmallCheckBox.AutoSize = true;
            this.SmallCheckBox.Location = new System.Drawing.Point(172, 62);
            this.SmallCheckBox.Name = "SmallCheckBox";
            this.SmallCheckBox.Size = new System.Drawing.Size(113, 16);
            this.SmallCheckBox.TabIndex = 1;
            this.SmallCheckBox.Text = "すべて小文字変換";
            this.SmallCheckBox.UseVisualStyleBackColor = true;
            this.SmallCheckBox.Click += new System.EventHandler(this.SmallCheckBox_Clicked);
            // 
            // BigCheckBox
            // 
            this.BigCheckBox.AutoSize = true;
            this.BigCheckBox.Location = new System.Drawing.Point(23, 62);
            this.BigCheckBox.Name = "BigCheckBox";
            this.BigCheckBox.Size = new System.Drawing.Size(113, 16);
            this.BigCheckBox.TabIndex = 1;
            this.BigCheckBox.Text = "すべて大文字変換";
            this.BigCheckBox.UseVisualStyleBackColor = true;
            this.BigCheckBox.Click += new System.EventHandler(this.BigCheckBox_Clicked);
            // 
            // DoubleCheckBox
            // 
            this.DoubleCheckBox.AutoSize = true;
            this.DoubleCheckBox.Location = new System.Drawing.Point(222, 30);
            this.DoubleCheckBox.Name = "DoubleCheckBox";
            this.DoubleCheckBox.Size = new System.Drawing.Size(177, 16);
            this.DoubleCheckBox.TabIndex = 1;
            this.DoubleCheckBox.Text = "ダブルクォーテーション囲み（“　”）";
            this.DoubleCheckBox.UseVisualStyleBackColor = true;
            this.DoubleCheckBox.Click += new System.EventHandler(this.SepCheckBox_Clicked);
            // 
            // SepCheckBox
            // 
            this.SepCheckBox.AutoSize = true;
            this.SepCheckBox.Location = new System.Drawing.Point(23, 30);
            this.SepCheckBox.Name = "SepCheckBox";
            this.SepCheckBox.Size = new System.Drawing.Size(183, 16);
            this.SepCheckBox.TabIndex = 1;
            this.SepCheckBox.Text = "フォルダー区切り変換（ \\ → \\\\ ）";
            this.SepCheckBox.UseVisualStyleBackColor = true;
            this.SepCheckBox.Click += new System.EventHandler(this.SepCheckBox_Clicked);
            // 
            // PathCopyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 373);
            this.ControlBox = false;
            this.Controls.Add(this.CorrectGroupBox);
            this.Controls.Add(this.PathDispGroupBpx);
            this.Controls.Add(this.ExecuteButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PathCopyDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.PathDispGroupBpx.ResumeLayout(false);
            this.CorrectGroupBox.ResumeLayout(false);
            this.CorrectGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
