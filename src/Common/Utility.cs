/*
 * Static helpers shared across the tool. XmlSerializer drives four of them: DeepCopy round-trips
 * an object through a memory stream, SerializeXmlData and DeserializeXmlData convert to and from a
 * string, and SaveMaterialInfo writes the serialized form to a fixed file. The rest read the
 * version and folders, convert MAUI colors to and from hex, map text to enum values by
 * case-insensitive name, parse numbers with fallbacks and convert millimetres to inches and back.
 * DeepCopy and DeserializeXmlData log failures and return the default, while SerializeXmlData and
 * SaveMaterialInfo let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;

namespace OptiScoutSettingTool.Common
{
    internal class Utility
    {
        #region Public

        /// <summary>
        /// ディープコピー
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="aoTarget">コピー元</param>
        /// <returns>ローカルコピー</returns>
        public static T DeepCopy<T>(T aoTarget)
        {
            // Stays null unless deserialization succeeds, so a null target or any exception ends
            // with a null copy for reference types.
            object loCopy = null;
            MemoryStream loStream = null;

            try
            {
                if (aoTarget != null)
                {
                    // XmlSerializer carries over only what it can write, such as public read/write
                    // members of public types with a parameterless constructor; other state is not
                    // copied.
                    XmlSerializer loXmlSerializer = new XmlSerializer(typeof(T));

                    // 値をシリアル
                    loStream = new MemoryStream();
                    loXmlSerializer.Serialize(loStream, aoTarget);

                    // XMLをクラスにデシリアル
                    loStream.Position = 0;
                    // Serialize leaves the stream at its end; the rewind above lets Deserialize
                    // read the XML just written instead of finding no data.
                    loCopy = loXmlSerializer.Deserialize(loStream);
                }
            }
            catch (Exception loEx)
            {
                LogOut.Instance.LogError(loEx);
            }
            finally
            {
                if (loStream != null)
                {
                    loStream.Close();
                }
                loStream = null;
            }

            return (T)loCopy;
        }

        /// <summary>
        /// Version情報取得
        /// </summary>
        /// <returns>Version情報</returns>
        public static Version GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// 外部ファイル保存ディレクトリ
        /// </summary>
        /// <returns></returns>
        public static string GetAppExternalFileDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// ログ出力ディレクトリ
        /// </summary>
        /// <returns></returns>
        public static string GetLogDir()
        {
            // Logs and settings (GetSettingDir) share the same MAUI app data folder.
            return FileSystem.AppDataDirectory;
        }

        /// <summary>
        /// 設定ファイル保存先ディレクトリ
        /// </summary>
        /// <returns></returns>
        public static string GetSettingDir()
        {
            return FileSystem.AppDataDirectory;
        }

        /// <summary>
        /// 色情報の作成
        /// </summary>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        /// <returns>色情報</returns>
        public static Microsoft.Maui.Graphics.Color GetColor(int r, int g, int b)
        {
            // The int overload takes 0 to 255 components and yields an opaque color, e.g.
            // GetColor(255, 0, 0) is pure red with alpha 1.
            return new Microsoft.Maui.Graphics.Color(r, g, b);
        }

        /// <summary>
        /// 色情報からのRGB値情報(16進数)
        /// </summary>
        /// <param name="cl">色情報</param>
        /// <returns>RGB情報(16進数)</returns>
        public static string GetColorStrX16(Microsoft.Maui.Graphics.Color cl)
        {
            // ToRgbaHex(false) omits alpha and gives "#RRGGBB"; Substring(1) drops the '#', so
            // pure red becomes "FF0000".
            return cl.ToRgbaHex(false).Substring(1).ToUpper();
        }

        /// <summary>
        /// RGB情報(16進数)からの色情報
        /// </summary>
        /// <param name="str">RGB情報(16進数)</param>
        /// <returns>色情報</returns>
        public static Microsoft.Maui.Graphics.Color GetColorFromStrX16(string str)
        {
            // FromArgb reads alpha first, so an eight-digit string is taken as AARRGGBB, while six
            // digits from GetColorStrX16 read as RRGGBB.
            return Microsoft.Maui.Graphics.Color.FromArgb(str);
        }

        /// <summary>
        /// アプリモードからAppMode型取得
        /// </summary>
        /// <param name="mode">アプリモード</param>
        /// <returns>AppMode型</returns>
        public static AppMode GetAppMode(string mode)
        {
            // A null mode throws here. With Ost as the only AppMode member and the fallback, every
            // non-null input yields Ost, e.g. "OST" and "xyz" alike.
            string lowerMode = mode.ToLower();
            AppMode retMode = AppMode.Ost;

            List<AppMode> values = Enum.GetValues(typeof(AppMode))?.Cast<AppMode>().ToList() ?? new();
            foreach (AppMode value in values)
            {
                string? valStr = Enum.GetName(typeof(AppMode), value)?.ToLower();
                if (valStr != null && lowerMode.Equals(valStr))
                {
                    retMode = value;
                    break;
                }
            }
            return retMode;
        }

        /// <summary>
        /// 任意Keyからデータ取得
        /// </summary>
        /// <param name="key">任意Key</param>
        /// <returns>任意キー</returns>
        public static CutConditionKey GetCutConditionKey(string key)
        {
            string lowerKey = key.ToLower();
            // Unmatched keys fall back to SC: "l" gives L, "x" or "" gives SC; a null key throws
            // at ToLower.
            CutConditionKey retKey = CutConditionKey.SC;

            List<CutConditionKey> values = Enum.GetValues(typeof(CutConditionKey))?.Cast<CutConditionKey>().ToList() ?? new();
            foreach (CutConditionKey value in values)
            {
                string? valStr = Enum.GetName(typeof(CutConditionKey), value)?.ToLower();
                if (valStr != null && lowerKey.Equals(valStr))
                {
                    retKey = value;
                    break;
                }
            }
            return retKey;
        }

        /// <summary>
        /// データ→文字列に変換
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string SerializeXmlData<T>(T dt)
        {
            var serializer = new XmlSerializer(typeof(T));
            // StringWriter reports UTF-16, so the XML declaration in the result names utf-16;
            // errors are not caught here.
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, dt);
                return writer.ToString();
            }
        }

        /// <summary>
        /// 文字列→データに変換
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T? DeserializeXmlData<T>(string xml)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                // Malformed XML or a null argument fails inside the try, is logged with the full
                // input and yields default, null for reference types.
                return (T?)serializer.Deserialize(new StringReader(xml));
            }
            catch(Exception ex)
            {
                LogOut.Instance.LogError("Xml Deserialize Error. string:" + xml, ex);
            }

            return default;
        }

        /// <summary>
        /// 資材情報の保存
        /// </summary>
        /// <param name="dt">資材情報</param>
        /// <returns>true:成功 / false:失敗(一度も設定送信していない場合など)</returns>
        public static bool SaveMaterialInfo(Data.MaterialInfosWithDateTime dt)
        {
            var filePath = @"C:\GaltenexCmn\RL7\OST\MaterialInfos.txt";

            var dir = Path.GetDirectoryName(filePath);
            // GetDirectoryName gives null only for a root or null path, so here the method returns
            // true whenever the write succeeds; I/O errors throw instead of returning false.
            if (dir != null)
            {
                Directory.CreateDirectory(dir);

                var xml = Utility.SerializeXmlData(dt);
                // append false overwrites the previous file each time, and UTF8Encoding(false)
                // writes no byte order mark.
                using (var writer = new StreamWriter(filePath, false, new UTF8Encoding(false)))
                {
                    writer.Write(xml);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 文字列→INT型に変換
        /// </summary>
        /// <param name="val">文字列</param>
        /// <returns>INT/VAL</returns>
        public static int ConvInt(string val, int def = 0)
        {
            int ret;
            // TryParse uses the current culture and fails on null, blank, non-numeric or
            // out-of-range text, all returning def; e.g. "12" gives 12, "abc" gives def.
            if (int.TryParse(val, out ret))
            {
                return ret;
            }
            return def;
        }

        /// <summary>
        /// 文字列→INT型(NULL有)に変換
        /// </summary>
        /// <param name="val">文字列</param>
        /// <returns>INT? / NULL</returns>
        public static int? ConvNullInt(string val, int def = 0)
        {
            // Blank or null input returns null while unparsable text returns def, so "no value"
            // stays distinct from "invalid": " " gives null, "x" gives 0.
            if (string.IsNullOrWhiteSpace(val))
            {
                return null;
            }
            int ret;
            if (int.TryParse(val, out ret))
            {
                return ret;
            }
            return def;
        }

        /// <summary>
        /// 文字列→DOUBLE型に変換
        /// </summary>
        /// <param name="val">文字列</param>
        /// <returns>DOUBLE/VAL</returns>
        public static double ConvDouble(string val, double def = 0)
        {
            double ret;
            // Parsing follows the current culture, so whether "1.5" or "1,5" is accepted depends
            // on the machine.
            if (double.TryParse(val, out ret))
            {
                return ret;
            }
            return def;
        }

        /// <summary>
        /// mm→inch
        /// </summary>
        /// <param name="mmVal">mm値</param>
        /// <returns>inch値</returns>
        public static double ConvMmToInch(double mmVal)
        {
            // 25.4 mm make an inch, rounded to two decimals: 10 mm gives 0.3937, stored as 0.39.
            return Math.Round(mmVal / 25.4, 2);
        }

        /// <summary>
        /// inch→mm
        /// </summary>
        /// <param name="inchVal">inch値</param>
        /// <returns>mm値</returns>
        public static double ConvInchToMm(double inchVal)
        {
            // Rounding both ways loses precision on a round trip: 0.39 inch comes back as 9.906,
            // rounded to 9.91 mm rather than 10.
            return Math.Round(inchVal * 25.4, 2);
        }

        #endregion
    }
}
