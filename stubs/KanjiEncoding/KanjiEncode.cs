// Stands in for the KanjiEncoding library (a Japanese charset detector).
// Hands the bytes on to the UTF.Unknown package and gives the codec names GetFileEncoding expects.
using UtfUnknown;

namespace KanjiEncoding
{
	public class KanjiEncode
	{
		private byte[] bytes;

		public void SetByteArray(ref byte[] data)
		{
			bytes = data;
		}

		// "utf-8", "shift_jis", "utf-16LE", "utf-16BE", "euc-jp", "iso-2022-jp" or "US-ASCII"
		public string Codec {
			get {
				DetectionDetail d = CharsetDetector.DetectFromBytes(bytes).Detected;
				string name = d == null ? "" : d.EncodingName;
				switch (name) {
					case "shift-jis": return "shift_jis";
					case "utf-16le": return "utf-16LE";
					case "utf-16be": return "utf-16BE";
					case "ascii": return "US-ASCII";
					default: return name;
				}
			}
		}
	}
}
