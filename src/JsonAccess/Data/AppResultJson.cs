namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// アプリ実行結果(終了時にコンソールへ出力)
    /// </summary>
    public class AppResultJson
    {
        public AppResult? Result { get; set; }

        /// <summary>
        /// Json文字列取得
        /// </summary>
        /// <returns>Json文字列</returns>
        public string GetJsonString()
        {
            return JsonFileAccess.ToJsonString(this);
        }
    }

    /// <summary>
    /// 実行結果
    /// </summary>
    public class AppResult
    {
        /// <summary>
        /// 結果コード(SUCCESS / USERCANSEL)
        /// </summary>
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// 付加情報(出力ファイルパス)
        /// </summary>
        public string? Addinfos { get; set; }
    }
}
