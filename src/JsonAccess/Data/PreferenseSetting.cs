/*
 * Preference settings persisted as JSON: the display unit, server address and port, and an output
 * path. Unit defaults to Mm, and OutputSettingModel reads it through DataManager to decide whether
 * millimetre values are shown converted to inch.
 */
using OptiScoutSettingTool.Common;

namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// 環境設定
    /// </summary>
    public class PreferenseSetting
    {
        public Unit Unit { get; set; } = Unit.Mm;
        public string IPAddress { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to 0 when absent from the file.
        /// </summary>
        public int Port { get; set; }
        public string OXFOutputPath { get; set; } = string.Empty;

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(読めない場合はnull)</returns>
        public static PreferenseSetting? ReadFromJson(string path)
        {
            return JsonFileAccess.Read<PreferenseSetting>(path);
        }

        /// <summary>
        /// Jsonファイル書き込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool WriteToJson(string path)
        {
            return JsonFileAccess.Write(path, this);
        }
    }
}
