using OptiScoutSettingTool.JsonAccess.Data;

namespace OptiScoutSettingTool.Data
{
    /// <summary>
    /// 起動引数情報
    /// </summary>
    public class ArgumentData
    {
        /// <summary>
        /// カットスポットカラーデータファイルのパス
        /// </summary>
        public string DataFilePath { get; set; } = string.Empty;
    }

    /// <summary>
    /// アプリ内共有データ
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        public static DataManager Instance { get; } = new DataManager();

        /// <summary>
        /// 起動引数情報
        /// </summary>
        public ArgumentData ArgumentData { get; set; } = new ArgumentData();

        /// <summary>
        /// カットスポットカラーデータ
        /// </summary>
        public CutSpotColorDataJson? CutSpotColorDataJson { get; set; }

        /// <summary>
        /// 素材情報
        /// </summary>
        public MaterialInfosWithDateTime? MaterialInfos { get; set; }

        /// <summary>
        /// 選択素材のカット方法
        /// </summary>
        public MaterialMethodInfo? MaterialMethods { get; set; }

        /// <summary>
        /// 環境設定
        /// </summary>
        public PreferenseSetting PreferenseSetting { get; set; } = new PreferenseSetting();
    }
}
