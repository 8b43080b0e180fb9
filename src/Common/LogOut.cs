/*
 * Appends timestamped, level-tagged lines to one log file in the directory returned by
 * Utility.GetLogDir, normally through the shared Instance. The Info, Warn and both Error methods
 * all funnel into Write, which creates the directory if needed and appends under a lock, so lines
 * from concurrent callers are written whole, one at a time. Any failure while logging is
 * swallowed, so a log call never throws back into the caller.
 */
using System;
using System.IO;
using System.Text;

namespace OptiScoutSettingTool.Common
{
    /// <summary>
    /// ログ出力
    /// </summary>
    internal class LogOut
    {
        /// <summary>
        /// ログファイル名
        /// </summary>
        private const string LOG_FILE_NAME = "OptiScoutSettingTool.log";

        /// <summary>
        /// Serializes directory creation and appending; being per-instance, it only orders writers
        /// that share the same LogOut, such as Instance.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// インスタンス
        /// </summary>
        public static LogOut Instance { get; } = new LogOut();

        /// <summary>
        /// 情報ログ出力
        /// </summary>
        /// <param name="msg">メッセージ</param>
        public void LogInfo(string msg)
        {
            Write("INFO", msg);
        }

        /// <summary>
        /// 警告ログ出力
        /// </summary>
        /// <param name="msg">メッセージ</param>
        public void LogWarn(string msg)
        {
            Write("WARN", msg);
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        /// <param name="ex">例外</param>
        public void LogError(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="ex">例外</param>
        public void LogError(string msg, Exception ex)
        {
            Write("ERROR", msg + Environment.NewLine + ex.ToString());
        }

        /// <summary>
        /// ログファイルへ追記(ログ出力で例外は発生させない)
        /// </summary>
        /// <param name="level">ログレベル</param>
        /// <param name="msg">メッセージ</param>
        private void Write(string level, string msg)
        {
            try
            {
                lock (_lock)
                {
                    string dir = Utility.GetLogDir();
                    Directory.CreateDirectory(dir);
                    string line = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [{level}] {msg}{Environment.NewLine}";
                    // UTF8Encoding(false) keeps a byte order mark out of the file, including when
                    // this call creates it.
                    File.AppendAllText(Path.Combine(dir, LOG_FILE_NAME), line, new UTF8Encoding(false));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
