namespace FileListView
{
    partial class Mail
    {
        private System.Windows.Forms.Label ToLabel;
        private System.Windows.Forms.TextBox ToTextBox;
        private System.Windows.Forms.Label SubjectLabel;
        private System.Windows.Forms.TextBox SubjectTextBox;
        private System.Windows.Forms.Label BodyLabel;
        private System.Windows.Forms.TextBox BodyTextBox;
        private System.Windows.Forms.Label AttachLabel;
        private System.Windows.Forms.ListBox AttachListBox;
        private System.Windows.Forms.Button ServerButton;
        private System.Windows.Forms.Button AddressButton;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button SendButton;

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
            this.ToLabel = new System.Windows.Forms.Label();
            this.ToTextBox = new System.Windows.Forms.TextBox();
            this.SubjectLabel = new System.Windows.Forms.Label();
            this.SubjectTextBox = new System.Windows.Forms.TextBox();
            this.BodyLabel = new System.Windows.Forms.Label();
            this.BodyTextBox = new System.Windows.Forms.TextBox();
            this.AttachLabel = new System.Windows.Forms.Label();
            this.AttachListBox = new System.Windows.Forms.ListBox();
            this.ServerButton = new System.Windows.Forms.Button();
            this.AddressButton = new System.Windows.Forms.Button();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.SendButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ToLabel
            // 
            this.ToLabel.Location = new System.Drawing.Point(12, 15);
            this.ToLabel.Name = "ToLabel";
            this.ToLabel.Size = new System.Drawing.Size(70, 18);
            this.ToLabel.TabIndex = 0;
            this.ToLabel.Text = "宛先";
            // 
            // ToTextBox
            // 
            this.ToTextBox.Location = new System.Drawing.Point(88, 12);
            this.ToTextBox.Name = "ToTextBox";
            this.ToTextBox.Size = new System.Drawing.Size(380, 19);
            this.ToTextBox.TabIndex = 1;
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.Location = new System.Drawing.Point(12, 40);
            this.SubjectLabel.Name = "SubjectLabel";
            this.SubjectLabel.Size = new System.Drawing.Size(70, 18);
            this.SubjectLabel.TabIndex = 2;
            this.SubjectLabel.Text = "件名";
            // 
            // SubjectTextBox
            // 
            this.SubjectTextBox.Location = new System.Drawing.Point(88, 37);
            this.SubjectTextBox.Name = "SubjectTextBox";
            this.SubjectTextBox.Size = new System.Drawing.Size(380, 19);
            this.SubjectTextBox.TabIndex = 3;
            // 
            // BodyLabel
            // 
            this.BodyLabel.Location = new System.Drawing.Point(12, 65);
            this.BodyLabel.Name = "BodyLabel";
            this.BodyLabel.Size = new System.Drawing.Size(70, 18);
            this.BodyLabel.TabIndex = 4;
            this.BodyLabel.Text = "本文";
            // 
            // BodyTextBox
            // 
            this.BodyTextBox.Location = new System.Drawing.Point(88, 62);
            this.BodyTextBox.Multiline = true;
            this.BodyTextBox.Name = "BodyTextBox";
            this.BodyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.BodyTextBox.Size = new System.Drawing.Size(380, 150);
            this.BodyTextBox.TabIndex = 5;
            // 
            // AttachLabel
            // 
            this.AttachLabel.Location = new System.Drawing.Point(12, 221);
            this.AttachLabel.Name = "AttachLabel";
            this.AttachLabel.Size = new System.Drawing.Size(70, 18);
            this.AttachLabel.TabIndex = 6;
            this.AttachLabel.Text = "添付ファイル";
            // 
            // AttachListBox
            // 
            this.AttachListBox.HorizontalScrollbar = true;
            this.AttachListBox.ItemHeight = 12;
            this.AttachListBox.Location = new System.Drawing.Point(88, 218);
            this.AttachListBox.Name = "AttachListBox";
            this.AttachListBox.Size = new System.Drawing.Size(380, 64);
            this.AttachListBox.TabIndex = 7;
            // 
            // ServerButton
            // 
            this.ServerButton.Location = new System.Drawing.Point(12, 294);
            this.ServerButton.Name = "ServerButton";
            this.ServerButton.Size = new System.Drawing.Size(100, 23);
            this.ServerButton.TabIndex = 8;
            this.ServerButton.Text = "サーバー設定";
            this.ServerButton.UseVisualStyleBackColor = true;
            this.ServerButton.Click += new System.EventHandler(this.ServerButton_Click);
            // 
            // AddressButton
            // 
            this.AddressButton.Location = new System.Drawing.Point(118, 294);
            this.AddressButton.Name = "AddressButton";
            this.AddressButton.Size = new System.Drawing.Size(100, 23);
            this.AddressButton.TabIndex = 9;
            this.AddressButton.Text = "送信者設定";
            this.AddressButton.UseVisualStyleBackColor = true;
            this.AddressButton.Click += new System.EventHandler(this.AddressButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(312, 294);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 11;
            this.ReturnButton.Text = "中　止";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // SendButton
            // 
            this.SendButton.Location = new System.Drawing.Point(393, 294);
            this.SendButton.Name = "SendButton";
            this.SendButton.Size = new System.Drawing.Size(75, 23);
            this.SendButton.TabIndex = 10;
            this.SendButton.Text = "送　信";
            this.SendButton.UseVisualStyleBackColor = true;
            this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
            // 
            // Mail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ReturnButton;
            this.ClientSize = new System.Drawing.Size(480, 329);
            this.Controls.Add(this.SendButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.AddressButton);
            this.Controls.Add(this.ServerButton);
            this.Controls.Add(this.AttachListBox);
            this.Controls.Add(this.AttachLabel);
            this.Controls.Add(this.BodyTextBox);
            this.Controls.Add(this.BodyLabel);
            this.Controls.Add(this.SubjectTextBox);
            this.Controls.Add(this.SubjectLabel);
            this.Controls.Add(this.ToTextBox);
            this.Controls.Add(this.ToLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Mail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "メールで送信";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
