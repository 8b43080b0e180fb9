namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// アプリ起動条件(appStartCondition.json)
    /// </summary>
    public class AppStartConditionJson
    {
        /// <summary>
        /// アプリ名(画面タイトル・作成者)
        /// </summary>
        public string AppName { get; set; } = string.Empty;

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(読めない場合はnull)</returns>
        public static AppStartConditionJson? ReadFromJson(string path)
        {
            return JsonFileAccess.Read<AppStartConditionJson>(path);
        }
    }
}
