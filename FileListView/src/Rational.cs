/*
 * Decodes EXIF rational values from raw tag bytes. URational and Rational each read an 8-byte
 * numerator and denominator pair. GPSRational reads three URationals in a row, 24 bytes in all, at
 * offsets 0, 8 and 16. BitConverter reads in the machine's byte order.
 */
using System;

namespace FileListView
{
    /// <summary>
    /// EXIF の RATIONAL（タイプ5）: 符号なし32ビットの分子と分母（リトルエンディアン）
    /// </summary>
    public class URational
    {
        uint numerator;
        uint denominator;

        public URational(byte[] value) : this(value, 0)
        {
        }

        public URational(byte[] value, int offset)
        {
            numerator = BitConverter.ToUInt32(value, offset);
            // Throws unless value holds at least offset + 8 bytes.
            denominator = BitConverter.ToUInt32(value, offset + 4);
        }

        public double ToDouble()
        {
            // Both values are converted to double before dividing, so a zero denominator gives
            // Infinity, or NaN for 0/0, instead of throwing. For example, 225/10 gives 22.5.
            return (double)numerator / denominator;
        }

        public override string ToString()
        {
            return numerator + "/" + denominator;
        }
    }

    /// <summary>
    /// EXIF の SRATIONAL（タイプ10）: 符号付き32ビットの分子と分母
    /// </summary>
    public class Rational
    {
        int numerator;
        int denominator;

        public Rational(byte[] value)
        {
            numerator = BitConverter.ToInt32(value, 0);
            denominator = BitConverter.ToInt32(value, 4);
        }

        public double ToDouble()
        {
            return (double)numerator / denominator;
        }

        public override string ToString()
        {
            return numerator + "/" + denominator;
        }
    }

    /// <summary>
    /// GPS の緯度・経度・時刻: 3つの RATIONAL（度 分 秒 / 時 分 秒）
    /// </summary>
    public class GPSRational
    {
        URational[] parts = new URational[3];

        public GPSRational(byte[] value)
        {
            for (int i = 0; i < 3; i++)
            {
                parts[i] = new URational(value, i * 8);
            }
        }

        // 例: 35度41分22.5秒
        public override string ToString()
        {
            // Each part is printed as its own decimal value in the current culture's number
            // format. Seconds stored as 225/10 therefore appear as 22.5, and degrees stored as
            // 35/1 appear as 35.
            return parts[0].ToDouble() + "度" + parts[1].ToDouble() + "分" + parts[2].ToDouble() + "秒";
        }

        // 例: ToString(":") で 12:30:15
        public string ToString(string separator)
        {
            return parts[0].ToDouble() + separator + parts[1].ToDouble() + separator + parts[2].ToDouble();
        }
    }
}
