using System;
using System.Collections.Generic;

namespace OptiScoutSettingTool.Data
{
    /// <summary>
    /// 素材情報(取得日時付き)
    /// </summary>
    public class MaterialInfosWithDateTime
    {
        /// <summary>
        /// 取得日時
        /// </summary>
        public DateTime GetDateTime { get; set; }

        /// <summary>
        /// 素材情報一覧
        /// </summary>
        public List<MaterialInfoData> MaterialInfoDataList { get; set; } = new List<MaterialInfoData>();
    }

    /// <summary>
    /// 素材情報(基本)
    /// </summary>
    public class MaterialInfoDataBase
    {
        public string Type { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Guid { get; set; } = string.Empty;
        public string Disctiption { get; set; } = string.Empty;
    }

    /// <summary>
    /// 素材情報
    /// </summary>
    public class MaterialInfoData : MaterialInfoDataBase
    {
        /// <summary>
        /// 厚さ
        /// </summary>
        public string Thick { get; set; } = string.Empty;

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; set; } = string.Empty;
    }

    /// <summary>
    /// カット方法
    /// </summary>
    public class MaterialMethod
    {
        /// <summary>
        /// 種類(カットスポットカラー名と対応)
        /// </summary>
        public string Type { get; set; } = string.Empty;

        /// <summary>
        /// 色(RGB 16進数)
        /// </summary>
        public string Color { get; set; } = string.Empty;
    }

    /// <summary>
    /// カット方法一覧
    /// </summary>
    public class MaterialMethodInfo
    {
        public List<MaterialMethod> MaterialMethodList { get; set; } = new List<MaterialMethod>();
    }
}
