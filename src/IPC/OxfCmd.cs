using OptiScoutSettingTool.Data;

namespace OptiScoutSettingTool.IPC
{
    /// <summary>
    /// 素材一覧取得コマンド(応答はMaterialInfosWithDateTime)
    /// </summary>
    public class OxfCmd_GetMaterialList
    {
    }

    /// <summary>
    /// カット方法取得コマンド
    /// </summary>
    public class OxfCmd_GetMaterialMethod
    {
        /// <summary>
        /// 対象素材
        /// </summary>
        public MaterialInfoDataBase MaterialInfo { get; set; } = new MaterialInfoDataBase();
    }

    /// <summary>
    /// カット方法取得応答
    /// </summary>
    public class OxfRes_GetMaterialMethod
    {
        /// <summary>
        /// 対象素材のカット方法一覧
        /// </summary>
        public MaterialMethodInfo MaterialMethodInfo { get; set; } = new MaterialMethodInfo();
    }
}
