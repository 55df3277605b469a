/*
 * Maps numeric tag IDs from TIFF, Exif, GPS and GDI+ property items to fixed English names with a
 * single dictionary lookup. The table covers IFD0, the Exif IFD and GPS tags, plus the GDI+ IDs
 * for thumbnail data, quantization tables and GIF animation. Any other ID, including
 * maker-specific ones, maps to an empty string. Each instance builds its own copy of the table
 * when it is created.
 */
using System.Collections.Generic;

namespace FileListView
{
    /// <summary>
    /// EXIF/TIFF/GPS のタグIDからタグ名を引く。
    /// 名前は ExifInformation の XML 保存で要素名になるので、XML の名前として使える英字だけにする。
    /// </summary>
    public class ExifTagNameUtil
    {
        /// <summary>
        /// The collection initializer calls Add for each pair, so listing an ID twice throws an
        /// ArgumentException as soon as an instance is constructed. Keys are raw PropertyItem.Id
        /// values. The GPS block reuses the small IDs 0–30, which do not clash with TIFF IDs, since
        /// those start at 254. The pointer tags 34665, 34853 and 40965 and the
        /// JPEGInterchangeFormat pair are named here even though ChangePropertyDialog drops or
        /// regenerates them when it writes a JPEG. The decimal and hexadecimal keys share one
        /// numeric space, so 0x501B is simply 20507. Every name is plain ASCII letters and digits,
        /// so it can be used as an element name unchanged.
        /// </summary>
        private readonly Dictionary<int, string> names = new Dictionary<int, string>
        {
            // GPS IFD
            { 0, "GPSVersionID" }, { 1, "GPSLatitudeRef" }, { 2, "GPSLatitude" }, { 3, "GPSLongitudeRef" },
            { 4, "GPSLongitude" }, { 5, "GPSAltitudeRef" }, { 6, "GPSAltitude" }, { 7, "GPSTimeStamp" },
            { 8, "GPSSatellites" }, { 9, "GPSStatus" }, { 10, "GPSMeasureMode" }, { 11, "GPSDOP" },
            { 12, "GPSSpeedRef" }, { 13, "GPSSpeed" }, { 14, "GPSTrackRef" }, { 15, "GPSTrack" },
            { 16, "GPSImgDirectionRef" }, { 17, "GPSImgDirection" }, { 18, "GPSMapDatum" },
            { 19, "GPSDestLatitudeRef" }, { 20, "GPSDestLatitude" }, { 21, "GPSDestLongitudeRef" },
            { 22, "GPSDestLongitude" }, { 23, "GPSDestBearingRef" }, { 24, "GPSDestBearing" },
            { 25, "GPSDestDistanceRef" }, { 26, "GPSDestDistance" }, { 27, "GPSProcessingMethod" },
            { 28, "GPSAreaInformation" }, { 29, "GPSDateStamp" }, { 30, "GPSDifferential" },
            // TIFF (IFD0)
            { 254, "NewSubfileType" }, { 256, "ImageWidth" }, { 257, "ImageLength" }, { 258, "BitsPerSample" },
            { 259, "Compression" }, { 262, "PhotometricInterpretation" }, { 270, "ImageDescription" },
            { 271, "Make" }, { 272, "Model" }, { 273, "StripOffsets" }, { 274, "Orientation" },
            { 277, "SamplesPerPixel" }, { 278, "RowsPerStrip" }, { 279, "StripByteCounts" },
            { 282, "XResolution" }, { 283, "YResolution" }, { 284, "PlanarConfiguration" },
            { 296, "ResolutionUnit" }, { 301, "TransferFunction" }, { 305, "Software" }, { 306, "DateTime" },
            { 315, "Artist" }, { 318, "WhitePoint" }, { 319, "PrimaryChromaticities" }, { 320, "ColorMap" },
            { 513, "JPEGInterchangeFormat" }, { 514, "JPEGInterchangeFormatLength" },
            { 529, "YCbCrCoefficients" }, { 530, "YCbCrSubSampling" }, { 531, "YCbCrPositioning" },
            { 532, "ReferenceBlackWhite" }, { 33432, "Copyright" }, { 34665, "ExifIFDPointer" },
            { 34853, "GPSInfoIFDPointer" }, { 34675, "ICCProfile" },
            // Exif IFD
            { 33434, "ExposureTime" }, { 33437, "FNumber" }, { 34850, "ExposureProgram" },
            { 34852, "SpectralSensitivity" }, { 34855, "ISOSpeedRatings" }, { 34856, "OECF" },
            { 36864, "ExifVersion" }, { 36867, "DateTimeOriginal" }, { 36868, "DateTimeDigitized" },
            { 37121, "ComponentsConfiguration" }, { 37122, "CompressedBitsPerPixel" },
            { 37377, "ShutterSpeedValue" }, { 37378, "ApertureValue" }, { 37379, "BrightnessValue" },
            { 37380, "ExposureBiasValue" }, { 37381, "MaxApertureValue" }, { 37382, "SubjectDistance" },
            { 37383, "MeteringMode" }, { 37384, "LightSource" }, { 37385, "Flash" }, { 37386, "FocalLength" },
            { 37396, "SubjectArea" }, { 37500, "MakerNote" }, { 37510, "UserComment" },
            { 37520, "SubSecTime" }, { 37521, "SubSecTimeOriginal" }, { 37522, "SubSecTimeDigitized" },
            { 40960, "FlashpixVersion" }, { 40961, "ColorSpace" }, { 40962, "PixelXDimension" },
            { 40963, "PixelYDimension" }, { 40964, "RelatedSoundFile" }, { 40965, "InteroperabilityIFDPointer" },
            { 41483, "FlashEnergy" }, { 41484, "SpatialFrequencyResponse" }, { 41486, "FocalPlaneXResolution" },
            { 41487, "FocalPlaneYResolution" }, { 41488, "FocalPlaneResolutionUnit" },
            { 41492, "SubjectLocation" }, { 41493, "ExposureIndex" }, { 41495, "SensingMethod" },
            { 41728, "FileSource" }, { 41729, "SceneType" }, { 41730, "CFAPattern" },
            { 41985, "CustomRendered" }, { 41986, "ExposureMode" }, { 41987, "WhiteBalance" },
            { 41988, "DigitalZoomRatio" }, { 41989, "FocalLengthIn35mmFilm" }, { 41990, "SceneCaptureType" },
            { 41991, "GainControl" }, { 41992, "Contrast" }, { 41993, "Saturation" }, { 41994, "Sharpness" },
            { 41995, "DeviceSettingDescription" }, { 41996, "SubjectDistanceRange" }, { 42016, "ImageUniqueID" },
            { 42032, "CameraOwnerName" }, { 42033, "BodySerialNumber" }, { 42034, "LensSpecification" },
            { 42035, "LensMake" }, { 42036, "LensModel" }, { 42037, "LensSerialNumber" },
            // GDI+ 独自（サムネイル、量子化テーブル、GIF）
            { 0x501B, "ThumbnailData" }, { 0x5090, "LuminanceTable" }, { 0x5091, "ChrominanceTable" },
            { 0x5100, "FrameDelay" }, { 0x5101, "LoopCount" }, { 0x5102, "GlobalPalette" },
            { 0x5103, "IndexBackground" }, { 0x5104, "IndexTransparent" },
        };

        /// <summary>
        /// タグ名を返す。知らないIDは空文字（null は返さない）。
        /// </summary>
        public string getTagNameByID(int id)
        {
            // One hash lookup per call. The result is always either a name from the table or
            // string.Empty, so callers can compare or concatenate it without a null check.
            return names.TryGetValue(id, out string name) ? name : string.Empty;
        }
    }
}
