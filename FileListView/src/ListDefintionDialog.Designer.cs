namespace FileListView
{
    partial class ListDefintionDialog
    {
        private System.Windows.Forms.GroupBox FormatGroupBox;
        private System.Windows.Forms.RadioButton XmlRadio;
        private System.Windows.Forms.RadioButton CsvRadio;
        private System.Windows.Forms.GroupBox EncodingGroupBox;
        private System.Windows.Forms.RadioButton Utf8Radio;
        private System.Windows.Forms.RadioButton Utf16Radio;
        private System.Windows.Forms.RadioButton SjisRadio;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button ExecuteButton;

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
            this.FormatGroupBox = new System.Windows.Forms.GroupBox();
            this.XmlRadio = new System.Windows.Forms.RadioButton();
            this.CsvRadio = new System.Windows.Forms.RadioButton();
            this.EncodingGroupBox = new System.Windows.Forms.GroupBox();
            this.Utf8Radio = new System.Windows.Forms.RadioButton();
            this.Utf16Radio = new System.Windows.Forms.RadioButton();
            this.SjisRadio = new System.Windows.Forms.RadioButton();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.ExecuteButton = new System.Windows.Forms.Button();
            this.FormatGroupBox.SuspendLayout();
            this.EncodingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormatGroupBox
            // 
            this.FormatGroupBox.Controls.Add(this.CsvRadio);
            this.FormatGroupBox.Controls.Add(this.XmlRadio);
            this.FormatGroupBox.Location = new System.Drawing.Point(12, 12);
            this.FormatGroupBox.Name = "FormatGroupBox";
            this.FormatGroupBox.Size = new System.Drawing.Size(296, 52);
            this.FormatGroupBox.TabIndex = 0;
            this.FormatGroupBox.TabStop = false;
            this.FormatGroupBox.Text = "出力形式";
            // 
            // XmlRadio
            // 
            this.XmlRadio.AutoSize = true;
            this.XmlRadio.Location = new System.Drawing.Point(23, 22);
            this.XmlRadio.Name = "XmlRadio";
            this.XmlRadio.Size = new System.Drawing.Size(46, 16);
            this.XmlRadio.TabIndex = 0;
            this.XmlRadio.TabStop = true;
            this.XmlRadio.Text = "XML";
            this.XmlRadio.UseVisualStyleBackColor = true;
            // 
            // CsvRadio
            // 
            this.CsvRadio.AutoSize = true;
            this.CsvRadio.Location = new System.Drawing.Point(120, 22);
            this.CsvRadio.Name = "CsvRadio";
            this.CsvRadio.Size = new System.Drawing.Size(45, 16);
            this.CsvRadio.TabIndex = 1;
            this.CsvRadio.TabStop = true;
            this.CsvRadio.Text = "CSV";
            this.CsvRadio.UseVisualStyleBackColor = true;
            // 
            // EncodingGroupBox
            // 
            this.EncodingGroupBox.Controls.Add(this.SjisRadio);
            this.EncodingGroupBox.Controls.Add(this.Utf16Radio);
            this.EncodingGroupBox.Controls.Add(this.Utf8Radio);
            this.EncodingGroupBox.Location = new System.Drawing.Point(12, 70);
            this.EncodingGroupBox.Name = "EncodingGroupBox";
            this.EncodingGroupBox.Size = new System.Drawing.Size(296, 52);
            this.EncodingGroupBox.TabIndex = 1;
            this.EncodingGroupBox.TabStop = false;
            this.EncodingGroupBox.Text = "文字コード";
            // 
            // Utf8Radio
            // 
            this.Utf8Radio.AutoSize = true;
            this.Utf8Radio.Location = new System.Drawing.Point(23, 22);
            this.Utf8Radio.Name = "Utf8Radio";
            this.Utf8Radio.Size = new System.Drawing.Size(55, 16);
            this.Utf8Radio.TabIndex = 0;
            this.Utf8Radio.TabStop = true;
            this.Utf8Radio.Text = "UTF-8";
            this.Utf8Radio.UseVisualStyleBackColor = true;
            // 
            // Utf16Radio
            // 
            this.Utf16Radio.AutoSize = true;
            this.Utf16Radio.Location = new System.Drawing.Point(120, 22);
            this.Utf16Radio.Name = "Utf16Radio";
            this.Utf16Radio.Size = new System.Drawing.Size(61, 16);
            this.Utf16Radio.TabIndex = 1;
            this.Utf16Radio.TabStop = true;
            this.Utf16Radio.Text = "UTF-16";
            this.Utf16Radio.UseVisualStyleBackColor = true;
            // 
            // SjisRadio
            // 
            this.SjisRadio.AutoSize = true;
            this.SjisRadio.Location = new System.Drawing.Point(200, 22);
            this.SjisRadio.Name = "SjisRadio";
            this.SjisRadio.Size = new System.Drawing.Size(76, 16);
            this.SjisRadio.TabIndex = 2;
            this.SjisRadio.TabStop = true;
            this.SjisRadio.Text = "Shift_JIS";
            this.SjisRadio.UseVisualStyleBackColor = true;
            // 
            // ReturnButton
            // 
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(12, 134);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 3;
            this.ReturnButton.Text = "中　止";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // ExecuteButton
            // 
            this.ExecuteButton.Location = new System.Drawing.Point(233, 134);
            this.ExecuteButton.Name = "ExecuteButton";
            this.ExecuteButton.Size = new System.Drawing.Size(75, 23);
            this.ExecuteButton.TabIndex = 2;
            this.ExecuteButton.Text = "設　定";
            this.ExecuteButton.UseVisualStyleBackColor = true;
            this.ExecuteButton.Click += new System.EventHandler(this.ExecuteButton_Click);
            // 
            // ListDefintionDialog
            // 
            this.AcceptButton = this.ExecuteButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ReturnButton;
            this.ClientSize = new System.Drawing.Size(320, 169);
            this.ControlBox = false;
            this.Controls.Add(this.ExecuteButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.EncodingGroupBox);
            this.Controls.Add(this.FormatGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListDefintionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出力フォーマット設定";
            this.FormatGroupBox.ResumeLayout(false);
            this.FormatGroupBox.PerformLayout();
            this.EncodingGroupBox.ResumeLayout(false);
            this.EncodingGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
