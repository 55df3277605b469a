/*
 * Shows every metadata item of one image as a row of label and value in a two-column list, and
 * lets the user export that list or open an editor that saves the image with changed properties.
 * The constructor fills the list: row 0 holds the path, then each PropertyItem gets a label from
 * the tag-name lookup or a built-in fallback, and a value text chosen first by its type code and
 * then by its id. Any decoding failure becomes an error text for that row. The save handler reads
 * the list back as its only data and writes each row as an XML element or a CSV line, according to
 * the ListFormat and ListEncoding settings. Decoding a user-comment item replaces commentEncoding,
 * and the JPEG button passes that encoding, a clone of the bitmap and the source path to
 * ChangePropertyDialog, so the editor gets the encoding of the last comment decoded, or code page
 * 932 when there was none.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Xml;



namespace FileListView
{
    /// <summary>
    /// ExifInformation の概要の説明です。
    /// </summary>
    public class ExifInformation : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the same Bitmap object the caller passed in, not a copy. Only JpegSaveButton_Click
        /// reads it, and only to clone it; the constructor never reads pixels or properties from
        /// it.
        /// </summary>
        Bitmap bmp;
        /// <summary>
        /// Designer container. Dispose disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The designer sets DialogResult.Cancel on this button and wires no Click handler, so it
        /// closes the form only when the form was opened with ShowDialog.
        /// </summary>
        private System.Windows.Forms.Button ReturnButton;
        /// <summary>
        /// Wired in InitializeComponent to MakeInfomationFile_Click, which exports the list rows to
        /// a file.
        /// </summary>
        private System.Windows.Forms.Button MakeInfomationFile;
        /// <summary>
        /// Set from the constructor's path argument. It is shown in row 0 and later passed
        /// unchanged to ChangePropertyDialog as the source path.
        /// </summary>
        private string sourcepath = string.Empty;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The only store of formatted labels and values. The exporter reads text back from its
        /// rows, so whatever the constructor puts here is exactly what gets saved.
        /// </summary>
        private System.Windows.Forms.ListView ExifListView;
        /// <summary>
        /// Its Text becomes the first CSV header cell. The second header cell comes from
        /// columnHeader2, because row 0 has two subitems.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        /// <summary>
        /// Starts as code page 932 and is replaced only when a user-comment tag is decoded;
        /// JpegSaveButton_Click passes whatever value it holds at that time.
        /// </summary>
        private Encoding commentEncoding = Encoding.GetEncoding(932);
        /// <summary>
        /// Wired in InitializeComponent to JpegSaveButton_Click.
        /// </summary>
        private System.Windows.Forms.Button JpegSaveButton;

        /// <summary>
        /// Adds one row per PropertyItem in array order, after a leading file-name row, so the list
        /// always has at least one row even when Properties is empty.
        /// </summary>
        public ExifInformation(Bitmap bmpImage, System.Drawing.Imaging.PropertyItem[] Properties, string path,ExifTagNameUtil exTag)
        {
            // Must run first, because ExifListView is created inside InitializeComponent; adding
            // rows before this call would dereference a null list view.
            InitializeComponent();
            // A plain reference assignment. The caller's Bitmap and this form share one object.
            bmp = bmpImage;
            sourcepath = path;
            //ListView自体の表示設定の記述（これはデザインモードでも可）
            ListViewItem lvitem = ExifListView.Items.Add("ファイル名");
            // Row 0 is the file path, not a tag. Both exporters write it like any other row, and
            // the CSV header is built only while this row is being written.
            lvitem.SubItems.Add(path);
            //ExifのPropertyItemの処理
            foreach (System.Drawing.Imaging.PropertyItem item in Properties)
            {
                // Reset for every item. Every case of the label switch below overwrites it with
                // the lookup result before testing it.
                string tag = string.Empty;
                // Every case follows the same rule: a non-empty name from exTag wins, otherwise
                // the built-in Japanese label is used. The default case falls back to the numeric
                // id, so unknown tags still get a row.
                switch (item.Id)
                {
                    // The ids in this switch only choose a fallback label. How the value is
                    // formatted is decided separately below, by type code and id, so adding a case
                    // here does not change any value text.
                    case 40965:     //互換性 IFD へのポインタ
                        tag = exTag.getTagNameByID(item.Id);
                        // Compares with string.Empty rather than calling IsNullOrEmpty, so a null
                        // name from getTagNameByID goes to Items.Add(null) instead of the fallback
                        // label.
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("互換性 IFD へのポインタ");
                        }
                        break;
                    // If this item is stored as SHORT, the SHORT branch below has no case for id
                    // 256, so its first value is shown as a plain number.
                    case 256:       //サムネイル画像の幅
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("サムネィル画像の幅");
                        }
                        break;
                    case 257:       //サムネイル画像の高さ
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("サムネィル画像の高さ");
                        }
                        break;
                    case 258:       //画像のビットの深さ
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像のビットの深さ");
                        }
                        break;
                    // When stored as SHORT, the value is mapped to a compression name by case 259
                    // in the SHORT branch; for example 6 shows "JPEG (旧スタイル)".
                    case 259:       //圧縮の種類
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("圧縮の種類");
                        }
                        break;
                    // When stored as SHORT, the value is turned into a name such as "RGB" or
                    // "YCbCr" by case 262 in the SHORT branch.
                    case 262:       //画像構成
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像構成");
                        }
                        break;
                    // Normally handled by the ASCII branch. Id 270 is none of the small GPS ids
                    // tested there, so the text is shown as stored, minus the trailing NULs.
                    case 270:       //画像タイトル
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像タイトル");
                        }
                        break;
                    // As with 270, an ASCII value here passes through with only the NUL trim.
                    case 271:       //画像入力機器のメーカー名
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像入力機器のメーカー名");
                        }
                        break;
                    case 272:       //画像入力機器のモデル名
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像入力機器のモデル名");
                        }
                        break;
                    // When stored as SHORT, case 274 in the SHORT branch maps 1 to 8 to rotation
                    // and flip labels; any other value shows "予約".
                    case 274:       //画像方向
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像方向");
                        }
                        break;
                    case 282:       //画像の幅の解像度
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像の幅の解像度");
                        }
                        break;
                    case 283:       //画像の高さの解像度
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像の高さの解像度");
                        }
                        break;
                    // When stored as SHORT, case 296 in the SHORT branch gives "インチ" for 2 and
                    // "センチメーター" for 3, and "単位なし" for everything else, including 1.
                    case 296:       //画像の幅と高さの解像度の単位
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像の幅と高さの解像度の単位");
                        }
                        break;
                    case 305:       //使用ソフトウェア名
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("使用ソフトウェア名");
                        }
                        break;
                    // A date stored as ASCII text is shown exactly as stored. It is not parsed
                    // into a DateTime.
                    case 306:       //ファイル変更日時
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("ファイル変更日時");
                        }
                        break;
                    // When stored as SHORT, case 531 gives "中央" for 1 and "共有" for 2; all other
                    // values show "予約".
                    case 531:       //YCCの画素構成
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("YCCの画素構成");
                        }
                        break;
                    // Only the label is special here. If the pointer is stored as LONG, the type 4
                    // branch shows the raw offset number.
                    case 34665:     //ExifIFD
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("Exif IFD位置");
                        }
                        break;
                    case 315:       //作者名
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("作者名");
                        }
                        break;
                    // This and 514 get no id-specific value handling, so a LONG value is shown as
                    // the first unsigned 32-bit number in the item.
                    case 513:       //JPEGのSOI位置
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("JPEGのSOI位置");
                        }
                        break;
                    case 514:       //サムネイル画像サイズ
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("サムネイル画像サイズ");
                        }
                        break;
                    // When stored as UNDEFINED (type 7), case 36864 decodes the bytes as ASCII.
                    // The type 1 "Version x.y" rule does not apply then, because that rule covers
                    // only BYTE items.
                    case 36864:     //Exifバージョン
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("Exifバージョン");
                        }
                        break;
                    // Like 306, shown as the stored text when it is ASCII.
                    case 36867:     //原画像データの生成日時
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("原画像データの生成日時");
                        }
                        break;
                    case 36868:     //デジタルデータの作成日時
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("デジタルデータの作成日時");
                        }
                        break;
                    // When stored as UNDEFINED, the bytes are turned into channel names by
                    // GetComponentsConfig; for example 1,2,3,0 shows "YCbCr".
                    case 37121:     //格納データー並び順
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("格納データー並び順");
                        }
                        break;
                    // No rational case names 37122, so its value goes through the rational
                    // branch's default, ur.ToString().
                    case 37122:     //画像圧縮モード
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("画像圧縮モード");
                        }
                        break;
                    // When stored as SHORT, the value goes through the flash table in the SHORT
                    // branch. Combinations that are not listed show "予約".
                    case 37385:     //フラッシュ
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("フラッシュ");
                        }
                        break;
                    // 37377 is 0x9201. A signed-rational value goes through the type 10 branch,
                    // which turns it into "1/" followed by 2 raised to the value.
                    case 37377:     //シャッタースピード
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("シャッタースピード");
                        }
                        break;
                    // When stored as SHORT, the SHORT branch prefixes the number with "ISO-"; for
                    // example 200 shows "ISO-200".
                    case 34855:     //ISO感度
                        //ISO感度はISOの早見表が作成できそうですが、面倒なので不要とします。
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("ISO感度");
                        }
                        break;
                    // When stored as SHORT, case 34850 in the SHORT branch maps 0 to 9 to program
                    // names; higher values show "予約".
                    case 34850:     //露出プログラム
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("露出プログラム");
                        }
                        break;
                    // 33434 is 0x829A. As a rational it is shown as ur.ToString() followed by "
                    // 秒".
                    case 33434:     //露出時間
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("露出時間");
                        }
                        break;
                    // 33437 is 0x829D, which the rational branch formats as "F/" followed by the
                    // decimal.
                    case 33437:     //F値
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("F値");
                        }
                        break;
                    // 37378 is 0x9202. The rational branch converts it with sqrt(2) raised to the
                    // value.
                    case 37378:     //絞り値
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("絞り値");
                        }
                        break;
                    // 37379 is 0x9203. As a signed rational it is rounded to 4 decimals in the
                    // type 10 branch.
                    case 37379:     //輝度値
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("輝度値");
                        }
                        break;
                    // An ASCII value here is shown as stored, after the NUL trim.
                    case 33432:     //撮影者著作権
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("撮影著作権者/編集著作権者");
                        }
                        break;
                    // As UNDEFINED, the whole note is decoded with Encoding.ASCII, which turns
                    // each byte above 0x7F into '?'. Trim removes NULs only at the two ends.
                    case 37500:     //メーカーノート
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("メーカーノート");
                        }
                        break;
                    // This is the only id whose decoding changes form state: the UNDEFINED branch
                    // updates commentEncoding from the first 8 bytes of the value.
                    case 37510:     //ユーザーコメント
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("ユーザーコメント");
                        }
                        break;
                    // When stored as SHORT, case 40961 names the color space; 0xFFFF shows
                    // "キャリブレートなし".
                    case 40961:     //色空間情報
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("色空間情報");
                        }
                        break;
                    // Neither this nor 40963 has an id-specific value case, so a SHORT or LONG
                    // value is shown as its first number.
                    case 40962:     //実効画像幅
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("実効画像幅");
                        }
                        break;
                    case 40963:     //実効画像高
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("実効画像高");
                        }
                        break;
                    // As UNDEFINED, only byte 0 is read: 3 shows "DSC", anything else "予約", and an
                    // empty value throws into the catch.
                    case 41728:     //ファイルソース
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("ファイルソース");
                        }
                        break;
                    // As UNDEFINED, only byte 0 equal to 1 gets a name.
                    case 41729:     //シーンタイプ
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("シーンタイプ");
                        }
                        break;
                    // No id-specific value case names 41483, so it is formatted by the default of
                    // whatever type branch it lands in.
                    case 41483:     //フラッシュ強度
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("フラッシュ強度");
                        }
                        break;
                    // As UNDEFINED, it is decoded as ASCII and compared with "0100".
                    case 40960:     //対応フラッシュピックスバージョン
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            lvitem = ExifListView.Items.Add("対応フラッシュピックスバージョン");
                        }
                        break;
                    // Ids with value handlers below but no label case here, such as 41495, 37383
                    // or the GPS ids, also end up here.
                    default:        //未定義項目
                        tag = exTag.getTagNameByID(item.Id);
                        if (tag != string.Empty)
                        {
                            lvitem = ExifListView.Items.Add(tag);
                        }
                        else
                        {
                            // When the lookup gives an empty name, the label is the decimal id;
                            // for example id 41495 gives a row labelled "41495".
                            lvitem = ExifListView.Items.Add(item.Id.ToString());
                        }
                        break;
                }
                //値を表示する
                try
                {
                    // The try covers all value formatting. Each branch adds its subitem only as
                    // its last step, so every row ends with exactly one value subitem, either the
                    // text or the error text from the catch. The exporter's SubItems[1] read
                    // depends on that.
                    string temp = string.Empty;
                    // Type codes follow the TIFF numbering: 1 BYTE, 2 ASCII, 3 SHORT, 4 LONG, 5
                    // RATIONAL, 6 SBYTE, 7 UNDEFINED, 8 SSHORT, 9 SLONG, 10 SRATIONAL, 11 FLOAT,
                    // 12 DOUBLE.
                    switch (item.Type)
                    {
                        case 1:
                            // Any BYTE item of length 4 is shown as a version built from its first
                            // two bytes, whatever its id, and this check runs before the sea-level
                            // check for id 5.
                            if (item.Value.Length == 4)
                            {
                                // For example, bytes 2,2,0,0 give "Version 2.2"; the third and
                                // fourth bytes are not shown.
                                temp = "Version " + item.Value[0].ToString() + "." + item.Value[1].ToString();
                            }
                            else if (item.Id == 5 && item.Value[0] == 0)
                            {
                                // Value 0 for id 5 reads as sea level. Value 1 does not match and
                                // falls to the plain number "1" below.
                                temp = "海面";
                            }
                            else
                            {
                                // Only the first byte is shown, even for longer BYTE arrays. An
                                // empty array throws IndexOutOfRangeException, which the catch
                                // reports.
                                temp = item.Value[0].ToString();
                            }
                            lvitem.SubItems.Add(temp);
                            break;
                        case 2:
                            // Trailing NULs are trimmed because ASCII values are stored
                            // NUL-terminated, and a leftover NUL would make the reference-letter
                            // comparisons below fail.
                            temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                            // These small ids are GPS tags sharing this flat switch with the main
                            // IFD ids. For example, an ordinary ASCII tag with id 1 would also be
                            // turned into a latitude label.
                            if (item.Id == 1 || item.Id == 19)
                            {
                                // The comparisons are exact and case-sensitive, so "n" or "N "
                                // becomes "予約".
                                if (temp == "N")
                                    temp = "北緯";
                                else if (temp == "S")
                                    temp = "南緯";
                                else
                                    temp = "予約";
                            }
                            // Ids 3 and 21 are the east/west reference letters and get the same
                            // exact-match rule as the north/south group above.
                            if (item.Id == 3 || item.Id == 21)
                            {
                                if (temp == "E")
                                    temp = "東経";
                                else if (temp == "W")
                                    temp = "西経";
                                else
                                    temp = "予約";
                            }
                            // Id 9: "A" and "V" are named, any other text shows "予約".
                            if (item.Id == 9)
                            {
                                if (temp == "A")
                                    temp = "計測中";
                                else if (temp == "V")
                                    temp = "相互運用計測";
                                else
                                    temp = "予約";
                            }
                            // Id 10 compares the digits as text, so "2" and "3" match but "2D"
                            // does not.
                            if (item.Id == 10)
                            {
                                if (temp == "2")
                                    temp = "2次元計測";
                                else if (temp == "3")
                                    temp = "3次元計測";
                                else
                                    temp = "予約";
                            }
                            // This if has no braces; the else-if chain is its single statement, so
                            // it still applies only to ids 12 and 25.
                            if (item.Id == 12 || item.Id == 25)
                                if (temp == "K")
                                    temp = "Km/H";
                                else if (temp == "M")
                                    temp = "Mile/H";
                                else if (temp == "N")
                                    temp = "ノット";
                                else
                                    temp = "予約";
                            // Ids 14, 16 and 23 share one table: "T" for true direction, "M" for
                            // magnetic.
                            if (item.Id == 14 || item.Id == 16 || item.Id == 23)
                            {
                                if (temp == "T")
                                    temp = "実際の方向";
                                else if (temp == "M")
                                    temp = "磁石での方向";
                                else
                                    temp = "予約";
                            }
                            // Reached for every ASCII item, so the value is either the mapped
                            // label or the trimmed text.
                            lvitem.SubItems.Add(temp);
                            break;
                        case 3:
                            // Reads only the first SHORT, little-endian, through BitConverter, so
                            // for multi-value items only element 0 is shown. A value shorter than
                            // 2 bytes throws and is caught below.
                            ushort s = BitConverter.ToUInt16(item.Value, 0);
                            switch (item.Id)
                            {
                                // Only the first SHORT is used, so an ISO value holding several
                                // SHORTs shows just the first.
                                case 34855:     //ISO
                                    temp = "ISO-" + s.ToString();
                                    break;
                                // This id has no case in the label switch, so its row label comes
                                // from the lookup or is the plain number "41495".
                                case 41495:     //センサー方式
                                    switch (s)
                                    {
                                        case 1:
                                            temp = "未定義";
                                            break;
                                        case 2:
                                            temp = "１チップ　カラー エリアセンサー";
                                            break;
                                        case 3:
                                            temp = "２チップ　カラー エリアセンサー";
                                            break;
                                        case 4:
                                            temp = "３チップ　カラー エリアセンサー";
                                            break;
                                        case 5:
                                            temp = "連続カラーエリアセンサー";
                                            break;
                                        case 7:
                                            temp = "トリリニアセンサー";
                                            break;
                                        case 8:
                                            temp = "連続カラーリニアセンサー";
                                            break;
                                        default:
                                            // This label has a leading space, unlike the other
                                            // "予約" labels, so it does not compare equal to them in
                                            // exported files.
                                            temp = " 予約";
                                            break;
                                    }
                                    break;
                                // Values 0 to 9 are named. The check runs on s, the first SHORT,
                                // after the little-endian read above.
                                case 34850:     //露出プログラム
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "未定義";
                                            break;
                                        case 1:
                                            temp = "手動";
                                            break;
                                        case 2:
                                            temp = "プログラムAE";
                                            break;
                                        case 3:
                                            temp = "絞り優先AE";
                                            break;
                                        case 4:
                                            temp = "シャッタースピード優先AE";
                                            break;
                                        case 5:
                                            temp = "クリエイティブ（低速度）";
                                            break;
                                        case 6:
                                            temp = "アクション（高速度）";
                                            break;
                                        case 7:
                                            temp = "ポートレイト";
                                            break;
                                        case 8:
                                            temp = "ランドスケープ";
                                            break;
                                        case 9:
                                            temp = "バルブ";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 255 has its own label; values 7 to 254 fall to "予約".
                                case 37383:     //測定モード
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "不明";
                                            break;
                                        case 1:
                                            temp = "平均測光";
                                            break;
                                        case 2:
                                            temp = "中央平均測光";
                                            break;
                                        case 3:
                                            temp = "スポット測光";
                                            break;
                                        case 4:
                                            temp = "マルチスポット測光";
                                            break;
                                        case 5:
                                            temp = "パターン測光";
                                            break;
                                        case 6:
                                            temp = "部分測光";
                                            break;
                                        case 255:
                                            temp = "その他";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // Code 255 and the default give the same text, so unlisted codes
                                // such as 5 or 16 read as another light source rather than as
                                // reserved.
                                case 37384:     //光源
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "不明";
                                            break;
                                        case 1:
                                            temp = "太陽光";
                                            break;
                                        case 2:
                                            temp = "蛍光";
                                            break;
                                        case 3:
                                            temp = "白色光";
                                            break;
                                        case 4:
                                            temp = "フラッシュ";
                                            break;
                                        case 9:
                                            temp = "晴天";
                                            break;
                                        case 10:
                                            temp = "曇天";
                                            break;
                                        case 11:
                                            temp = "シェード";
                                            break;
                                        case 12:
                                            temp = "昼光色蛍光(D 5700 – 7100K)";
                                            break;
                                        case 13:
                                            temp = "昼光白色光蛍光(N 4600 – 5400K)";
                                            break;
                                        case 14:
                                            temp = "冷白色光蛍光(W 3900 – 4500K)";
                                            break;
                                        case 15:
                                            temp = "白色光蛍光(WW 3200 – 3700K)";
                                            break;
                                        case 17:
                                            temp = "標準ライト A";
                                            break;
                                        case 18:
                                            temp = "標準ライト B";
                                            break;
                                        case 19:
                                            temp = "標準ライト C";
                                            break;
                                        case 20:
                                            temp = "D55";
                                            break;
                                        case 21:
                                            temp = "D65";
                                            break;
                                        case 22:
                                            temp = "D75";
                                            break;
                                        case 23:
                                            temp = "D50";
                                            break;
                                        case 24:
                                            temp = "ISO スタジオ　タングステン";
                                            break;
                                        case 255:
                                            temp = "その他の光源";
                                            break;
                                        default:
                                            temp = "その他の光源";
                                            break;
                                    }
                                    break;
                                // Worked example: 0x19 is binary 11001, with bit 0 set (fired) and
                                // bits 3-4 equal to 11 (auto), so it shows "自動モード発光"; 0x18 has the
                                // same mode bits with bit 0 clear and shows "自動モード非発光".
                                case 37385:     //フラッシュ
                                    switch (s)
                                    {
                                        // The codes are bit flags: bit 0 fired, bits 1-2 return
                                        // light, bits 3-4 mode, bit 5 no flash, bit 6 red-eye.
                                        // Combinations not listed here fall to "予約".
                                        case 0x0://Flash did not fire.
                                            temp = "非発光";
                                            break;
                                        case 0x1://Flash fired.
                                            temp = "発光";
                                            break;
                                        case 0x5://Strobe return light not detected.
                                            temp = "ストロボ反射光未検出";
                                            break;
                                        case 0x7://Strobe return light detected.
                                            temp = "ストロボ反射光検出";
                                            break;
                                        case 0x9://Flash fired, compulsory flash mode
                                            temp = "強制発光";
                                            break;
                                        case 0xD://Flash fired, compulsory flash mode, return light not detected
                                            temp = "強制発光・反射光未検出";
                                            break;
                                        case 0xF://Flash fired, compulsory flash mode, return light detected
                                            temp = "強制発光・反射光検出";
                                            break;
                                        case 0x10://Flash did not fire, compulsory flash mode
                                            temp = "強制非発光";
                                            break;
                                        case 0x18://Flash did not fire, auto mode
                                            temp = "自動モード非発光";
                                            break;
                                        case 0x19://Flash fired, auto mode
                                            temp = "自動モード発光";
                                            break;
                                        case 0x1D://Flash fired, auto mode, return light not detected
                                            temp = "自動モード発光・反射光未検出";
                                            break;
                                        case 0x1F://Flash fired, auto mode, return light detected
                                            temp = "自動モード発光・反射光検出";
                                            break;
                                        case 0x20://No flash function
                                            temp = "フラッシュなし";
                                            break;
                                        case 0x41://Flash fired, red-eye reduction mode
                                            temp = "赤目防止・発光";
                                            break;
                                        case 0x45://Flash fired, red-eye reduction mode, return light not detected
                                            temp = "赤目防止・発光・反射光未検出";
                                            break;
                                        case 0x47://Flash fired, red-eye reduction mode, return light detected
                                            temp = "赤目防止・発光・反射光検出";
                                            break;
                                        case 0x49://Flash fired, compulsory flash mode, red-eye reduction mode
                                            temp = "赤目防止・強制発光";
                                            break;
                                        case 0x4D://Flash fired, compulsory flash mode, red-eye reduction mode, return light not detected
                                            temp = "赤目防止・強制発光・反射光未検出";
                                            break;
                                        case 0x4F://Flash fired, compulsory flash mode, red-eye reduction mode, return light detected
                                            temp = "赤目防止・強制発光・反射光検出";
                                            break;
                                        case 0x59://Flash fired, auto mode, red-eye reduction mode
                                            temp = "赤目防止・自動モード発光";
                                            break;
                                        case 0x5D://Flash fired, auto mode, return light not detected, red-eye reduction mode
                                            temp = "赤目防止・自動モード発光・反射光未検出";
                                            break;
                                        case 0x5F://Flash fired, auto mode, return light detected, red-eye reduction mode
                                            temp = "赤目防止・自動モード発光・反射光検出";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // The SHORT branch sees 296 only when the item is stored as SHORT.
                                // This table gives "単位なし" for 1 and for every value other than 2
                                // and 3.
                                case 296:     //解像度の単位
                                    switch (s)
                                    {
                                        case 2:
                                            temp = "インチ";
                                            break;
                                        case 3:
                                            temp = "センチメーター";
                                            break;
                                        default:
                                            temp = "単位なし";
                                            break;
                                    }
                                    break;
                                // 41993; 0, 1 and 2 are named, the rest show "予約". The two cases
                                // below use the same three-way pattern.
                                case 41993://彩度
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "普通";
                                            break;
                                        case 1:
                                            temp = "低彩度";
                                            break;
                                        case 2:
                                            temp = "高彩度";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                case 41994://シャープネス
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "普通";
                                            break;
                                        case 1:
                                            temp = "ソフトシャープネス";
                                            break;
                                        case 2:
                                            temp = "ハードシャープネス";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                case 41992://コントラスト
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "普通";
                                            break;
                                        case 1:
                                            temp = "ソフトコントラスト";
                                            break;
                                        case 2:
                                            temp = "ハードコントラスト";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // Because s is a ushort, the cases up to 0xFFFF all fit. Both 7
                                // and 99 show "JPEG".
                                case 259:
                                    switch (s)
                                    {
                                        case 1:
                                            temp = "非圧縮";
                                            break;
                                        case 2:
                                            temp = "CCITT 1D";
                                            break;
                                        case 3:
                                            temp = "T4/Group 3 Fax";
                                            break;
                                        case 4:
                                            temp = "T6/Group 4 Fax";
                                            break;
                                        case 5:
                                            temp = "LZW";
                                            break;
                                        case 6:
                                            temp = "JPEG (旧スタイル)";
                                            break;
                                        case 7:
                                            temp = "JPEG";
                                            break;
                                        case 8:
                                            temp = "Adobe Deflate";
                                            break;
                                        case 9:
                                            temp = "JBIG B&W";
                                            break;
                                        case 10:
                                            temp = "JBIG Color";
                                            break;
                                        case 99:
                                            temp = "JPEG";
                                            break;
                                        case 262:
                                            temp = "Kodak 262";
                                            break;
                                        case 0x7FFE:
                                            temp = "Next";
                                            break;
                                        case 0x7FFF:
                                            temp = "Sony ARW Compressed";
                                            break;
                                        case 0x8001:
                                            temp = "Packed RAW";
                                            break;
                                        case 0x8002:
                                            temp = "Samsung SRW Compressed";
                                            break;
                                        case 0x8003:
                                            temp = "CCIRLEW";
                                            break;
                                        case 0x8005:
                                            temp = "PackBits";
                                            break;
                                        case 0x8029:
                                            temp = "Thunderscan";
                                            break;
                                        case 0x8063:
                                            temp = "Kodak KDC Compressed";
                                            break;
                                        case 0x807F:
                                            temp = "IT8CTPAD";
                                            break;
                                        case 0x8080:
                                            temp = "IT8LW";
                                            break;
                                        case 0x8081:
                                            temp = "IT8MP";
                                            break;
                                        case 0x8082:
                                            temp = "IT8BL";
                                            break;
                                        case 0x808C:
                                            temp = "PixarFilm";
                                            break;
                                        case 0x808D:
                                            temp = "PixarLog";
                                            break;
                                        case 0x80B2:
                                            temp = "Deflate";
                                            break;
                                        case 0x80B3:
                                            temp = "DCS";
                                            break;
                                        case 0x8765:
                                            temp = "JBIG";
                                            break;
                                        case 0x8774:
                                            temp = "SGILog";
                                            break;
                                        case 0x8775:
                                            temp = "SGILog24";
                                            break;
                                        case 0x8798:
                                            temp = "JPEG 2000";
                                            break;
                                        case 0x8799:
                                            temp = "Nikon NEF Compressed";
                                            break;
                                        case 0x879B:
                                            temp = "JBIG2 TIFF FX";
                                            break;
                                        case 0x879E:
                                            temp = "Microsoft Document Imaging (MDI) Binary Level Codec";
                                            break;
                                        case 0x879F:
                                            temp = "Microsoft Document Imaging (MDI) Progressive Transform Codec";
                                            break;
                                        case 0x87A0:
                                            temp = "Microsoft Document Imaging (MDI) Vector";
                                            break;
                                        case 0xFDE8:
                                            temp = "Kodak DCR Compressed";
                                            break;
                                        case 0xFFFF:
                                            temp = "Pentax PEF Compressed";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // Values 7 and 11 to 0x8022 are not listed, so they show "予約".
                                case 262://フォトメトリックインタープリテーション
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "WhiteIsZero";
                                            break;
                                        case 1:
                                            temp = "BlackIsZero";
                                            break;
                                        case 2:
                                            temp = "RGB";
                                            break;
                                        case 3:
                                            temp = "RGB Palette";
                                            break;
                                        case 4:
                                            temp = "Transparency Mask";
                                            break;
                                        case 5:
                                            temp = "CMYK";
                                            break;
                                        case 6:
                                            temp = "YCbCr";
                                            break;
                                        case 8:
                                            temp = "CIELab";
                                            break;
                                        case 9:
                                            temp = "ICCLab";
                                            break;
                                        case 10:
                                            temp = "ITULabv";
                                            break;
                                        case 0x8023:
                                            temp = "Color Filter Array";
                                            break;
                                        case 0x804C:
                                            temp = "Pixar Log";
                                            break;
                                        case 0x804D:
                                            temp = "Pixar LogLuv";
                                            break;
                                        case 0x884C:
                                            temp = "Linear Raw";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // For example, 6 shows "時計周りに90度回転" and 8 shows "時計周りに270度回転".
                                case 274://画像の方向
                                    switch (s)
                                    {
                                        case 1:
                                            temp = "水平（通常）";
                                            break;
                                        case 2:
                                            temp = "左右反転";
                                            break;
                                        case 3:
                                            temp = "180度回転";
                                            break;
                                        case 4:
                                            temp = "上下反転";
                                            break;
                                        case 5:
                                            temp = "左右反転し時計周りに270度回転";
                                            break;
                                        case 6:
                                            temp = "時計周りに90度回転";
                                            break;
                                        case 7:
                                            temp = "左右反転し時計周りに90度回転";
                                            break;
                                        case 8:
                                            temp = "時計周りに270度回転";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // Only 1 and 2 are named.
                                case 531://YCCの画素構成
                                    switch (s)
                                    {
                                        case 1:
                                            temp = "中央";
                                            break;
                                        case 2:
                                            temp = "共有";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0xFFFD to 0xFFFF are compared as unsigned values, which works
                                // because s is a ushort.
                                case 40961://色空間指定
                                    switch (s)
                                    {
                                        case 1:
                                            temp = "sRGB";
                                            break;
                                        case 2:
                                            temp = "Adobe RGB";
                                            break;
                                        case 0xFFFD:
                                            temp = "Wide Gamut RGB ";
                                            break;
                                        case 0xFFFE:
                                            temp = "ICC Profile";
                                            break;
                                        case 0xFFFF:
                                            temp = "キャリブレートなし";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0xA401 is 41985.
                                case 0xA401://カスタム描画
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "通常描画";
                                            break;
                                        case 1:
                                            temp = "カスタム描画";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0xA402 is 41986; 0, 1 and 2 are named.
                                case 0xA402://露光モード
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "自動露光";
                                            break;
                                        case 1:
                                            temp = "マニュアル露光";
                                            break;
                                        case 2:
                                            temp = "自動ブラケット";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 41987 has only two named values; 2 and above show "予約".
                                case 41987://ホワイトバランス
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "自動ホワイトバランス";
                                            break;
                                        case 1:
                                            temp = "手動ホワイトバランス";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0xA406 is 41990; values 0 to 3 are named.
                                case 0xA406://シーンキャプチャータイプ
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "標準";
                                            break;
                                        case 1:
                                            temp = "ランドスケープ";
                                            break;
                                        case 2:
                                            temp = "ポートレート";
                                            break;
                                        case 3:
                                            temp = "夜景";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // Values 0 to 4 are named, all others show "予約".
                                case 41991://利得調整
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "なし";
                                            break;
                                        case 1:
                                            temp = "低利得アップ";
                                            break;
                                        case 2:
                                            temp = "高利得アップ";
                                            break;
                                        case 3:
                                            temp = "低利得ダウン";
                                            break;
                                        case 4:
                                            temp = "高利得ダウン";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0xA40C is 41996.
                                case 0xA40C://被写体距離範囲
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "未知";
                                            break;
                                        case 1:
                                            temp = "マクロ";
                                            break;
                                        case 2:
                                            temp = "接写";
                                            break;
                                        case 3:
                                            temp = "遠景";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 0x1E is a GPS id, but it shares the flat id space with the main
                                // tags just like the other GPS cases.
                                case 0x1E://GPS微調整
                                    switch (s)
                                    {
                                        case 0:
                                            temp = "微調整なしで計測";
                                            break;
                                        case 1:
                                            temp = "微調整ありで計測";
                                            break;
                                        default:
                                            temp = "予約";
                                            break;
                                    }
                                    break;
                                // 41989 is shown as the number with a millimetre suffix; for
                                // example 35 shows "35 ミリメートル".
                                case 41989:
                                    temp = s.ToString() + " ミリメートル";
                                    break;
                                default:
                                    // Any other SHORT id shows its first value as a decimal
                                    // number.
                                    temp = s.ToString();
                                    break;
                            }
                            lvitem.SubItems.Add(temp);
                            break;
                        case 4:
                            // Unsigned LONG; only the first value is shown.
                            lvitem.SubItems.Add(BitConverter.ToUInt32(item.Value, 0).ToString());
                            break;
                        case 5:
                            // URational and GPSRational are built from the raw bytes of the item;
                            // the cases below differ only in how the result is formatted.
                            URational ur = new URational(item.Value);
                            switch (item.Id)
                            {
                                // Both resolution ids show the decimal with no unit; the unit
                                // comes from the separate 296 row.
                                case 282://XResolution
                                case 283://YResolution
                                    temp = ur.ToDouble().ToString();
                                    break;
                                // The text is whatever ur.ToString() returns, with " 秒" appended.
                                case 33434://exposuretime
                                    temp = ur.ToString() + " 秒";
                                    break;
                                // Longitude, latitude and destination coordinates hold three
                                // rationals (degrees, minutes, seconds), so they are handed whole
                                // to GPSRational instead of using ur.
                                case 4://GPS longitud
                                    temp = new GPSRational(item.Value).ToString();
                                    break;
                                // Same handling as case 4, for the latitude value.
                                case 2://GPS latitud
                                    temp = new GPSRational(item.Value).ToString();
                                    break;
                                case 6://GPSAltitude
                                    temp = ur.ToDouble().ToString() + " メーター";
                                    break;
                                // This and cases 13, 15, 17, 24 and 26 show the bare decimal with
                                // no unit.
                                case 11://GPS測位精度
                                    temp = ur.ToDouble().ToString();
                                    break;
                                case 13://GPS速度
                                    temp = ur.ToDouble().ToString();
                                    break;
                                case 15://M方向
                                    temp = ur.ToDouble().ToString();
                                    break;
                                case 17://M画像方向
                                    temp = ur.ToDouble().ToString();
                                    break;
                                // Destination coordinates are formatted the same way as cases 2
                                // and 4.
                                case 20://目的地の緯度
                                    temp = new GPSRational(item.Value).ToString();
                                    break;
                                case 22://目的地の経度
                                    temp = new GPSRational(item.Value).ToString();
                                    break;
                                case 24://逆参照被写体地点方向
                                    temp = ur.ToDouble().ToString();
                                    break;
                                case 26://逆参照撮影地点方向
                                    temp = ur.ToDouble().ToString();
                                    break;
                                case 7:   //GPS時刻
                                    // The GPS time stamp is also three rationals, so it is joined
                                    // with ':' as hours:minutes:seconds.
                                    temp = new GPSRational(item.Value).ToString(":");
                                    break;
                                // 0x920A is 37386, shown with a millimetre suffix.
                                case 0x920A://焦点距離
                                    temp = ur.ToDouble().ToString() + " ミリメートル";
                                    break;
                                // 0x829D is 33437; the decimal gets an "F/" prefix with no
                                // rounding.
                                case 0x829D://F値
                                    temp = "F/" + ur.ToDouble().ToString();
                                    break;
                                case 0x9202://絞り値
                                    // The APEX aperture value converts to an f-number as
                                    // sqrt(2)^Av; for example Av 5.0 gives 5.66, shown as
                                    // "F/5.66".
                                    temp = "F/" + Math.Round(Math.Pow(Math.Sqrt(2), ur.ToDouble()), 2).ToString();
                                    break;
                                // 0x9205 is treated like 0x9202: an APEX value converted with
                                // sqrt(2)^v.
                                case 0x9205:
                                    temp = "F/" + Math.Round(Math.Pow(Math.Sqrt(2), ur.ToDouble()), 2).ToString();
                                    break;
                                case 0xA404:
                                    temp = ur.ToDouble().ToString();
                                    // The comparison runs on the formatted string, so only an
                                    // exact zero is replaced with "なし".
                                    if (temp == "0")
                                        temp = "なし";
                                    break;
                                // Any other RATIONAL id is shown as ur.ToString().
                                default://unknown
                                    temp = ur.ToString();
                                    break;
                            }
                            lvitem.SubItems.Add(temp);
                            break;
                        case 6:
                            // Reads only byte 0, as a signed value (0xFF shows as -1).
                            lvitem.SubItems.Add(Convert.ToInt16((sbyte)item.Value[0]).ToString());
                            break;
                        case 7:
                            // UNDEFINED values have no fixed layout, so each id decides how its
                            // bytes are read.
                            switch (item.Id)
                            {
                                case 36864://Exifバージョン
                                    // For example, the bytes "0230" show as the text "0230";
                                    // nothing is added to it.
                                    temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                                    break;
                                case 37121://格納色空間
                                    // A component byte above 6 throws inside GetComponentsConfig
                                    // and shows the value-read error.
                                    temp = GetComponentsConfig(item.Value);
                                    break;
                                case 37500://MakerNoteタグ
                                    temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                                    break;
                                case 37510://ユーザーコメント
                                    // Overwrites the field that is later handed to the property
                                    // editor, so a Unicode comment is edited and saved with the
                                    // same encoding it was read with; files without this tag keep
                                    // code page 932.
                                    commentEncoding = GetCommentEncoding(item.Value, out byte[] data);
                                    // data is the value with its 8-byte header removed, so the
                                    // code name never appears in the shown text.
                                    temp = commentEncoding.GetString(data).Trim('\0');
                                    break;
                                case 27://GPS処理手段
                                    // Decoded whole, unlike 37510, so no leading code field is
                                    // split off from the text.
                                    temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                                    break;
                                case 28://GPS領域情報
                                    // Same whole-value ASCII decode as case 27.
                                    temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                                    break;
                                case 41728://ファイルソース
                                    // Only value 3 is named; every other value in byte 0 is shown
                                    // as reserved.
                                    if (item.Value[0] == 3)
                                    {
                                        temp = "DSC";
                                        break;
                                    }
                                    else
                                    {
                                        temp = "予約";
                                        break;
                                    }
                                case 41729://シーンタイプ
                                    // Only byte 0 is tested; 1 is the only named value.
                                    if (item.Value[0] == 1)
                                    {
                                        temp = "ダイレクトフォトグラフ画像";
                                        break;
                                    }
                                    else
                                    {
                                        temp = "予約";
                                        break;
                                    }
                                case 40960://対応フラッシュピックスバージョン
                                    temp = Encoding.ASCII.GetString(item.Value).Trim('\0');
                                    // Must be run after the NUL trim so that "0100" matches
                                    // exactly.
                                    if (temp == "0100")
                                    {
                                        temp = "Flashpix フォーマット Version 1.0";
                                        break;
                                    }
                                    else
                                    {
                                        temp = "予約";
                                        break;
                                    }
                                default:
                                    // UNDEFINED items without a specific handler are shown as "-",
                                    // not as raw bytes.
                                    temp = "-";
                                    break;
                            }
                            lvitem.SubItems.Add(temp);
                            break;
                        case 8:
                            // SSHORT: the first two bytes as a signed value, so 0xFFFF shows -1.
                            lvitem.SubItems.Add(BitConverter.ToInt16(item.Value, 0).ToString());
                            break;
                        case 9:
                            // SLONG: the first four bytes as a signed 32-bit value.
                            lvitem.SubItems.Add(BitConverter.ToInt32(item.Value, 0).ToString());
                            break;
                        case 10:
                            // Built from the raw bytes like URational, but through the signed
                            // Rational type used for SRATIONAL items.
                            Rational r = new Rational(item.Value);
                            switch (item.Id)
                            {
                                case 0x9201:
                                    // APEX shutter speed converts as 1/2^Tv; for example Tv 6.0
                                    // gives "1/64". A negative Tv gives a fraction below 1, such
                                    // as "1/0.5".
                                    temp = "1/" + Math.Round(Math.Pow(2, r.ToDouble()), 2).ToString();
                                    break;
                                case 0x9203:
                                    // Brightness is rounded to 4 decimals and exposure bias to 2;
                                    // 0.333333 shows as "0.33 eV".
                                    temp = Math.Round(r.ToDouble(), 4).ToString();
                                    break;
                                case 0x9204:
                                    // Rounded to 2 decimals with an " eV" suffix; for example
                                    // -0.666667 shows "-0.67 eV".
                                    temp = Math.Round(r.ToDouble(), 2).ToString() + " eV";
                                    break;
                                default:
                                    // Any other SRATIONAL id is shown as r.ToString().
                                    temp = r.ToString();
                                    break;
                            }
                            lvitem.SubItems.Add(temp);
                            break;
                        case 11:
                            // FLOAT and DOUBLE are read from the start of the value in machine
                            // byte order, and only the first number is shown.
                            lvitem.SubItems.Add(BitConverter.ToSingle(item.Value, 0).ToString());
                            break;
                        case 12:
                            lvitem.SubItems.Add(BitConverter.ToDouble(item.Value, 0).ToString());
                            break;
                        default:
                            // Type codes outside 1 to 12 still get a value subitem, so the row
                            // keeps its two columns.
                            lvitem.SubItems.Add("不明なタイプ番号です。");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Debug.WriteLine is compiled only into DEBUG builds, so release builds keep
                    // no record of the exception beyond the row text.
                    Debug.WriteLine(ex.Message);
                    // Added in place of the value, so the row still has exactly one value subitem
                    // for the exporter.
                    lvitem.SubItems.Add("値取得エラー");
                }
            }
        }

        /// <summary>
        /// Maps each byte to a channel name by index, for example bytes 1,2,3,0 give "YCbCr". A
        /// byte above 6 throws IndexOutOfRangeException, which the caller turns into a value-read
        /// error.
        /// </summary>
        private static string GetComponentsConfig(byte[] bytes)
        {
            // Built by string concatenation, which is enough for the handful of bytes this tag
            // usually holds.
            string res = "";
            // The index in this table is the byte value: 1 Y, 2 Cb, 3 Cr, 4 R, 5 G, 6 B.
            string[] conf = { "", "Y", "Cb", "Cr", "R", "G", "B" };
            foreach (byte b in bytes)
            {
                // Byte 0 maps to an empty string, so padding entries add nothing to the result.
                res += conf[b];
            }
            // For example, bytes 4,5,6,0 return "RGB", and an empty array returns "".
            return res;
        }

        /// <summary>
        /// ユーザーコメントは最初の8バイトに文字コードが書かれており、
        /// それに基づいて処理しなければならない。o(TヘTo)
        /// </summary>
        /// <param name="comstring"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Encoding GetCommentEncoding(byte[] comstring, out byte[] data)
        {
            // Buffer for the 8-byte code field at the start of the comment.
            byte[] ary = new byte[8];
            // Throws when the comment is shorter than 8 bytes, because the length becomes
            // negative; the caller's catch then shows a value-read error for this row.
            data = new byte[comstring.Length - 8];

            // The first 8 bytes are the code field; the rest, copied next, is the comment text
            // handed back through data.
            Array.Copy(comstring, ary, 8);
            Array.Copy(comstring, 8, data, 0, comstring.Length - 8);


            // The default result: any header other than the three matched below returns code page
            // 932.
            Encoding enc = Encoding.GetEncoding(932);
            //戻り値として返すエンコーディング情報

            string str = enc.GetString(ary);
            //格納されたコード情報をデコードして文字列化

            switch (str)
            {
                // ASCII comments are decoded with code page 932 rather than Encoding.ASCII, which
                // keeps any bytes above 0x7F readable instead of turning them into '?'.
                case "ASCII\0\0\0":
                    enc = Encoding.GetEncoding(932);
                    break;
                case "JIS\0\0\0\0\0":
                    enc = Encoding.GetEncoding(932);
                    break;
                // Encoding.Unicode is little-endian UTF-16, so a big-endian UTF-16 comment decodes
                // as mismatched characters.
                case "Unicode\0":
                    enc = Encoding.Unicode;
                    break;
            }
            // The caller decodes data with this same encoding and also keeps it in
            // commentEncoding.
            return enc;
        }


        /// <summary>
        /// Writes every list row to a user-chosen file, as XML or CSV depending on the settings.
        /// The rows come straight from ExifListView, so the exported values are the formatted
        /// display texts, not the raw property bytes.
        /// </summary>
        private void MakeInfomationFile_Click(object sender, System.EventArgs e)
        {
            // Never true here, because the constructor always adds the file-name row.
            if (ExifListView.Items.Count <= 0)
            {
                MessageBox.Show("保存するデータが存在しません。");
                return;
            }
            // The dialog sets the extension filter, but the file name the user picks is used as
            // typed.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "保存するファイルを設定してください。";
            // A ListFormat of 1 means CSV; any other value gives XML, both in the dialog filter
            // and in the branch below that tests for 0.
            if (Properties.Settings.Default.ListFormat == 1)
            {
                sfd.DefaultExt = "csv";
                sfd.Filter = "画像情報ファイル(*.csv)|*.csv";
            }
            else
            {
                sfd.DefaultExt = "xml";
                sfd.Filter = "画像情報ファイル(*.xml)|*.xml";
            }
            // Adds DefaultExt when the user types a name without an extension.
            sfd.AddExtension = true;
            // Encoding.UTF8 writes a byte order mark, so files saved with the default setting
            // start with one, in both XML and CSV.
            Encoding enc = Encoding.UTF8;
            // 1 means UTF-16 LE and 2 means code page 932; any other value keeps UTF-8.
            if (Properties.Settings.Default.ListEncoding == 1)
                enc = Encoding.Unicode;
            else if (Properties.Settings.Default.ListEncoding == 2)
                enc = Encoding.GetEncoding(932);
            // Cancelling the dialog writes nothing and shows no message.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // This branch tests for 0, while the dialog above treats anything but 1 as XML. A
                // value such as 2 therefore shows an .xml filter but writes CSV.
                if (Properties.Settings.Default.ListFormat == 0)
                {
                    XmlTextWriter writer = null;
                    try
                    {
                        // The encoding chosen above is used for both the bytes and the encoding
                        // name in the XML declaration.
                        writer = new XmlTextWriter(sfd.FileName, enc);
                        // Indented output puts each row element on its own line under the root.
                        writer.Formatting = Formatting.Indented;
                        // The standalone="yes" declaration is written with the encoding chosen
                        // above.
                        writer.WriteStartDocument(true);
                        // The single root element. Every row, including the path row, becomes a
                        // child of it.
                        writer.WriteStartElement("exif");
                        // Read once before the loop; the list is not changed while the file is
                        // written.
                        int count = ExifListView.Items.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ListViewItem lit = ExifListView.Items[i];

                            // The row label becomes the element name; labels with spaces or a
                            // leading digit, such as "Exif IFD位置" or a numeric tag id, are encoded
                            // as XML names.
                            string tagname = lit.Text;
                            // Index 1 is safe because the constructor gives every row exactly one
                            // value subitem.
                            string contents = lit.SubItems[1].Text;
                            // WriteElementString escapes characters such as '<' and '&' in the
                            // value. Only the name needs EncodeLocalName.
                            writer.WriteElementString(XmlConvert.EncodeLocalName(tagname), contents);
                        }
                        // Closes the root element, and WriteEndDocument completes the document
                        // before the finally closes the file.
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                    }
                    catch (Exception ex)
                    {
                        // Any XML write error is reported in a message box, and the method
                        // continues to the closing message below.
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        // Closes the file even when writing fails partway; writer is null only
                        // when the constructor itself throws.
                        writer?.Close();
                    }
                }
                else
                {
                    // The CSV branch has no catch, so an I/O failure here propagates out of the
                    // click handler.
                    using (StreamWriter stw = new StreamWriter(sfd.FileName, false, enc))
                    {
                        // Row 0, the path row, is written first, so it is the row that triggers
                        // the header line.
                        int count = ExifListView.Items.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ListViewItem lit = ExifListView.Items[i];
                            // Two for every row, because the constructor adds exactly one value
                            // subitem after the label.
                            int subitemcount = lit.SubItems.Count;
                            // New builders for each row. head is filled only while i is 0 and is
                            // discarded for every later row.
                            StringBuilder head = new StringBuilder();
                            StringBuilder body = new StringBuilder();
                            for (int j = 0; j < subitemcount; j++)
                            {
                                // The header is written only during row 0, using as many columns
                                // as that row has subitems: two columns, file name and path.
                                if (i == 0)
                                {
                                    // Header cells are not quoted, unlike value cells.
                                    head.Append(ExifListView.Columns[j].Text + ",");
                                }
                                if (j == 0)
                                {
                                    // NULs are removed from the name column only. The value column
                                    // is quoted, with inner quotes doubled.
                                    body.Append(lit.SubItems[j].Text.Replace("\0", "") + ",");
                                }
                                else
                                {
                                    // For example, a value of ab"c is written as "ab""c", so
                                    // commas and quotes inside a value keep the row at two fields.
                                    body.Append("\"" + lit.SubItems[j].Text.Replace("\"", "\"\"") + "\",");
                                }
                            }
                            if (i == 0)
                            {
                                // The header goes out before the body of row 0, so the path row
                                // follows the header line.
                                stw.WriteLine(head.ToString().TrimEnd(','));
                            }
                            // TrimEnd removes every trailing comma, not just the added one, so a
                            // name that ends in commas loses them too.
                            stw.WriteLine(body.ToString().TrimEnd(','));
                        }
                    }
                }
                // Shown after both formats, and also after an XML error that the catch above has
                // already reported.
                MessageBox.Show("終了しました。");
            }
        }
        /// <summary>
        /// JPEG画像としてExif付き画像を保存する場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JpegSaveButton_Click(object sender, System.EventArgs e)
        {
            //ChangePropertyDialogに編集するための画像とその他の情報を送ります。
            using (Bitmap clone = (Bitmap)bmp.Clone())
            using (ChangePropertyDialog cpd = new ChangePropertyDialog(clone, sourcepath, commentEncoding))
            {
                // Modal, and its result is ignored. The clone is disposed when the dialog closes,
                // so any edits the dialog makes to the image it received never reach bmp or the
                // rows shown here.
                cpd.ShowDialog();
            }
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // True when Dispose is called from code; false when called from the finalizer, where
            // managed objects must not be touched.
            if (disposing)
            {
                // Only designer components are disposed here; bmp, passed in by the caller, is not
                // disposed by this form.
                if (components != null)
                {
                    // Disposes the designer-created components registered in the container.
                    components.Dispose();
                }
            }
            // Lets the Form base class release the window handle and its child controls.
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成された状態
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExifInformation));
            this.ReturnButton = new System.Windows.Forms.Button();
            this.MakeInfomationFile = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ExifListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.JpegSaveButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReturnButton
            // 
            this.ReturnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ReturnButton.Location = new System.Drawing.Point(14, 447);
            this.ReturnButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(120, 27);
            this.ReturnButton.TabIndex = 0;
            this.ReturnButton.Text = "戻　る";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // MakeInfomationFile
            // 
            this.MakeInfomationFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MakeInfomationFile.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MakeInfomationFile.Location = new System.Drawing.Point(691, 447);
            this.MakeInfomationFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MakeInfomationFile.Name = "MakeInfomationFile";
            this.MakeInfomationFile.Size = new System.Drawing.Size(120, 27);
            this.MakeInfomationFile.TabIndex = 0;
            this.MakeInfomationFile.Text = "ファイル保存";
            this.MakeInfomationFile.UseVisualStyleBackColor = true;
            this.MakeInfomationFile.Click += new System.EventHandler(this.MakeInfomationFile_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.ExifListView);
            this.panel1.Location = new System.Drawing.Point(14, 16);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 420);
            this.panel1.TabIndex = 1;
            // 
            // ExifListView
            // 
            this.ExifListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.ExifListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExifListView.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ExifListView.Location = new System.Drawing.Point(0, 0);
            this.ExifListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ExifListView.Name = "ExifListView";
            this.ExifListView.Size = new System.Drawing.Size(800, 420);
            this.ExifListView.TabIndex = 0;
            this.ExifListView.UseCompatibleStateImageBehavior = false;
            this.ExifListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "項目名（プロパティID）";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "値";
            this.columnHeader2.Width = 500;
            // 
            // JpegSaveButton
            // 
            this.JpegSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.JpegSaveButton.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.JpegSaveButton.Location = new System.Drawing.Point(280, 447);
            this.JpegSaveButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.JpegSaveButton.Name = "JpegSaveButton";
            this.JpegSaveButton.Size = new System.Drawing.Size(265, 27);
            this.JpegSaveButton.TabIndex = 0;
            this.JpegSaveButton.Text = "プロパティ変更後JPEG画像として保存";
            this.JpegSaveButton.UseVisualStyleBackColor = true;
            this.JpegSaveButton.Click += new System.EventHandler(this.JpegSaveButton_Click);
            // 
            // ExifInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 481);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.JpegSaveButton);
            this.Controls.Add(this.MakeInfomationFile);
            this.Controls.Add(this.ReturnButton);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ExifInformation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exif情報";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
