/*
 * Flags that decide which settings sections are shown. Every flag defaults to true, so a property
 * missing from the file leaves its section visible, and OutputSettingModel substitutes a default
 * instance when reading returns null.
 */
namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// アプリ機能条件(appFuncCondition.json)：各設定項目の表示有無
    /// </summary>
    public class AppFuncConditionJson
    {
        // 環境設定タブ
        public bool VisibleUnitSetting { get; set; } = true;
        public bool VisibleMaterialSetting { get; set; } = true;
        public bool VisibleDirSetting { get; set; } = true;

        // 出力設定タブ
        public bool VisibleCopySetting { get; set; } = true;
        public bool VisibleRegisterMarkSetting { get; set; } = true;
        public bool VisibleCodeSetting { get; set; } = true;
        public bool VisibleMaterialInfoSetting { get; set; } = true;
        public bool VisibleCuttingConditionSetting { get; set; } = true;

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(読めない場合はnull)</returns>
        public static AppFuncConditionJson? ReadFromJson(string path)
        {
            // Returns null when the file is absent or cannot be deserialized; JsonFileAccess logs
            // the exception.
            return JsonFileAccess.Read<AppFuncConditionJson>(path);
        }
    }
}
