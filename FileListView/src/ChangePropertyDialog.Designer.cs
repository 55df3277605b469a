namespace FileListView
{
    partial class ChangePropertyDialog
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.TextBox DescriptionBox;
        private System.Windows.Forms.Label ArtistLabel;
        private System.Windows.Forms.TextBox ArtistBox;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.TextBox CopyrightBox;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.TextBox DateTimeBox;
        private System.Windows.Forms.Label CommentLabel;
        private System.Windows.Forms.TextBox CommentBox;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button SaveButton;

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
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.DescriptionBox = new System.Windows.Forms.TextBox();
            this.ArtistLabel = new System.Windows.Forms.Label();
            this.ArtistBox = new System.Windows.Forms.TextBox();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.CopyrightBox = new System.Windows.Forms.TextBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.DateTimeBox = new System.Windows.Forms.TextBox();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.CommentBox = new System.Windows.Forms.TextBox();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(494, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "プロパティを変更してJPEG画像として保存します。";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(12, 43);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(110, 16);
            this.DescriptionLabel.TabIndex = 1;
            this.DescriptionLabel.Text = "画像タイトル";
            // 
            // DescriptionBox
            // 
            this.DescriptionBox.Location = new System.Drawing.Point(128, 40);
            this.DescriptionBox.Name = "DescriptionBox";
            this.DescriptionBox.Size = new System.Drawing.Size(354, 19);
            this.DescriptionBox.TabIndex = 2;
            // 
            // ArtistLabel
            // 
            this.ArtistLabel.Location = new System.Drawing.Point(12, 75);
            this.ArtistLabel.Name = "ArtistLabel";
            this.ArtistLabel.Size = new System.Drawing.Size(110, 16);
            this.ArtistLabel.TabIndex = 3;
            this.ArtistLabel.Text = "作者名";
            // 
            // ArtistBox
            // 
            this.ArtistBox.Location = new System.Drawing.Point(128, 72);
            this.ArtistBox.Name = "ArtistBox";
            this.ArtistBox.Size = new System.Drawing.Size(354, 19);
            this.ArtistBox.TabIndex = 4;
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.Location = new System.Drawing.Point(12, 107);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(110, 16);
            this.CopyrightLabel.TabIndex = 5;
            this.CopyrightLabel.Text = "著作権者";
            // 
            // CopyrightBox
            // 
            this.CopyrightBox.Location = new System.Drawing.Point(128, 104);
            this.CopyrightBox.Name = "CopyrightBox";
            this.CopyrightBox.Size = new System.Drawing.Size(354, 19);
            this.CopyrightBox.TabIndex = 6;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Location = new System.Drawing.Point(12, 139);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(110, 16);
            this.DateTimeLabel.TabIndex = 7;
            this.DateTimeLabel.Text = "撮影日時";
            // 
            // DateTimeBox
            // 
            this.DateTimeBox.Location = new System.Drawing.Point(128, 136);
            this.DateTimeBox.Name = "DateTimeBox";
            this.DateTimeBox.Size = new System.Drawing.Size(354, 19);
            this.DateTimeBox.TabIndex = 8;
            // 
            // CommentLabel
            // 
            this.CommentLabel.Location = new System.Drawing.Point(12, 171);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new System.Drawing.Size(110, 16);
            this.CommentLabel.TabIndex = 9;
            this.CommentLabel.Text = "ユーザーコメント";
            // 
            // CommentBox
            // 
            this.CommentBox.Location = new System.Drawing.Point(128, 168);
            this.CommentBox.Name = "CommentBox";
            this.CommentBox.Size = new System.Drawing.Size(354, 19);
            this.CommentBox.TabIndex = 10;
            // 
            // ReturnButton
            // 
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(12, 208);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 11;
            this.ReturnButton.Text = "中　止";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(407, 208);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 12;
            this.SaveButton.Text = "保　存";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ChangePropertyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ReturnButton;
            this.ClientSize = new System.Drawing.Size(494, 243);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.DescriptionBox);
            this.Controls.Add(this.DescriptionLabel);
            this.Controls.Add(this.ArtistBox);
            this.Controls.Add(this.ArtistLabel);
            this.Controls.Add(this.CopyrightBox);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.DateTimeBox);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.CommentBox);
            this.Controls.Add(this.CommentLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePropertyDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "プロパティ変更";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
