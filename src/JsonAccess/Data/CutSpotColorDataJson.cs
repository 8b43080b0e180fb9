/*
 * Launch data: the path of a cut condition file, the data size in millimetres, and a list of spot
 * colors with RGB values. Each spot color may carry a MaterialMethod, which is null when none is
 * assigned. Reading returns null for a missing or unreadable file.
 */
using System.Collections.Generic;
using OptiScoutSettingTool.Data;

namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// カットスポットカラーデータ(起動引数のデータファイル)
    /// </summary>
    public class CutSpotColorDataJson
    {
        public string ParamVersion { get; set; } = string.Empty;

        /// <summary>
        /// カット条件ファイルのパス
        /// </summary>
        public string CutConditionPath { get; set; } = string.Empty;

        /// <summary>
        /// データサイズ(mm)
        /// </summary>
        public DataSize DataSize { get; set; } = new DataSize();

        /// <summary>
        /// カットスポットカラー一覧
        /// </summary>
        public List<CutSpotColor> CutSpotColors { get; set; } = new List<CutSpotColor>();

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(読めない場合はnull)</returns>
        public static CutSpotColorDataJson? ReadFromJson(string path)
        {
            return JsonFileAccess.Read<CutSpotColorDataJson>(path);
        }
    }

    /// <summary>
    /// データサイズ
    /// </summary>
    public class DataSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    /// <summary>
    /// カットスポットカラー
    /// </summary>
    public class CutSpotColor
    {
        public string CutSpotColorName { get; set; } = string.Empty;
        /// <summary>
        /// Channels are ints here, unlike the byte channels of SoptColorPreset, so values outside 0
        /// to 255 are accepted when reading.
        /// </summary>
        public int RVal { get; set; }
        public int GVal { get; set; }
        public int BVal { get; set; }

        /// <summary>
        /// 割り当てたカット方法
        /// </summary>
        public MaterialMethod? MaterialMethod { get; set; }
    }
}
