/*
 * JSON helpers shared by the data classes. A single options instance gives case-insensitive
 * property matching on read and indented output on write. Read and Write never throw: they log the
 * exception through LogOut and return null or false.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using OptiScoutSettingTool.Common;

namespace OptiScoutSettingTool.JsonAccess
{
    /// <summary>
    /// Jsonファイルの読み書き
    /// </summary>
    internal static class JsonFileAccess
    {
        /// <summary>
        /// Reused by all calls so that serializer metadata is cached once rather than per call.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            WriteIndented = true,
        };

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(ファイルがない・読めない場合はnull)</returns>
        public static T? Read<T>(string path) where T : class
        {
            try
            {
                // A missing file is not treated as an error and returns null without logging.
                // Malformed JSON or a read failure is logged and also returns null, and a literal
                // JSON null deserializes to null.
                if (File.Exists(path))
                {
                    return JsonSerializer.Deserialize<T>(File.ReadAllText(path, Encoding.UTF8), _options);
                }
            }
            catch (Exception ex)
            {
                LogOut.Instance.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Jsonファイル書き込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="data">データ</param>
        /// <returns>true:成功 / false:失敗</returns>
        public static bool Write<T>(string path, T data)
        {
            try
            {
                string? dir = Path.GetDirectoryName(path);
                // A bare file name has no directory part, so nothing is created and the path
                // resolves against the current directory.
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllText(path, ToJsonString(data), new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                LogOut.Instance.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Json文字列に変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <returns>Json文字列</returns>
        public static string ToJsonString<T>(T data)
        {
            return JsonSerializer.Serialize(data, _options);
        }
    }
}
