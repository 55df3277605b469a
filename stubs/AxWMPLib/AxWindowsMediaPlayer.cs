// Stands in for AxWMPLib (the Windows Media Player ActiveX control wrapper, an AxHost).
// A plain Control: it holds the URL it is given and shows that file's name; nothing is played.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		private string url = "";

		public AxWindowsMediaPlayer()
		{
			BackColor = Color.Black;
			ForeColor = Color.White;
			Ctlcontrols = new WMPControls();
		}

		// デザイナが保存した状態 (持つだけ)
		public AxHost.State OcxState { get; set; }

		public WMPControls Ctlcontrols { get; private set; }

		public string URL {
			get { return url; }
			set {
				url = value;
				Text = Path.GetFileName(url);
				Invalidate();
			}
		}

		// メディアを閉じる
		public void close()
		{
			Text = "";
			Invalidate();
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}
	}

	// IWMPControls の代わり: 再生しないので止めるものはない
	public class WMPControls
	{
		public void stop() { }
	}
}
