/*
 * Shape of the cut condition JSON file: a flat header, then spot color presets, register mark
 * settings and code settings, all held in nested objects created non-null so a new instance can be
 * filled in directly. Reading and writing go through JsonFileAccess, whose case-insensitive
 * matching lets file keys differ in letter case. OutputSettingModel reads RegisterMarkInfo and
 * CodeInfo to seed its display fields, converting the millimetre values when the preferred unit is
 * inch.
 */
using System;
using System.Collections.Generic;

namespace OptiScoutSettingTool.JsonAccess.Data
{
    /// <summary>
    /// カット条件(CutCondition.json)
    /// </summary>
    public class CutConditionParamJson
    {
        public string ParamVersion { get; set; } = string.Empty;
        public string CreatedBy { get; set; } = string.Empty;
        public bool IsReadOnly { get; set; }
        public string OXFFilePath { get; set; } = string.Empty;
        public string PresetName { get; set; } = string.Empty;
        public DateTime MediaListGetTime { get; set; }
        public string Guid { get; set; } = string.Empty;
        public string MediaName { get; set; } = string.Empty;
        public double Thickness { get; set; }
        public string MediaType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string UserMemo { get; set; } = string.Empty;
        /// <summary>
        /// The initializers keep these non-null for new instances, but a file that sets a property
        /// to null explicitly still yields null.
        /// </summary>
        public List<SoptColorPreset> SpotColorPresets { get; set; } = new List<SoptColorPreset>();
        public RegisterMarkInfo RegisterMarkInfo { get; set; } = new RegisterMarkInfo();
        public CodeInfo CodeInfo { get; set; } = new CodeInfo();

        /// <summary>
        /// Jsonファイル読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>データ(読めない場合はnull)</returns>
        public static CutConditionParamJson? ReadFromJson(string path)
        {
            return JsonFileAccess.Read<CutConditionParamJson>(path);
        }

        /// <summary>
        /// Jsonファイル書き込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool WriteToJson(string path)
        {
            // Creates the target directory if needed, and returns false instead of throwing when
            // serialization or the write fails.
            return JsonFileAccess.Write(path, this);
        }
    }

    /// <summary>
    /// スポットカラーのカット条件
    /// </summary>
    public class SoptColorPreset
    {
        public string SpotColorName { get; set; } = string.Empty;
        public string CuttingConditionName { get; set; } = string.Empty;
        /// <summary>
        /// Channels are bytes, so each must be 0 to 255 in the file; a larger number makes
        /// deserialization fail, and reading the whole file returns null.
        /// </summary>
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
    }

    /// <summary>
    /// レジスターマーク情報(mm)
    /// </summary>
    public class RegisterMarkInfo
    {
        /// <summary>
        /// Stored as plain ints. OutputSettingModel matches RegisterMarkType and
        /// RegisterMarkFillAroundType against its choice lists by enum value cast to int.
        /// </summary>
        public int RegisterMarkMode { get; set; }
        public int RegisterMarkType { get; set; }
        public int RegisterMarkFillAroundType { get; set; }
        public double RegisterMarkOffset { get; set; }
        public double RegisterMarkMaxDistance { get; set; }
        public double RegisterMarkLineWidth { get; set; }
        public double RegisterMarkSize { get; set; }
    }

    /// <summary>
    /// コード情報(mm)
    /// </summary>
    public class CodeInfo
    {
        public int CodeType { get; set; }
        public CodeSize CodeSize { get; set; } = new CodeSize();
        public CodeOffset CodeOffset { get; set; } = new CodeOffset();
        public bool IsPrintCodeText { get; set; }
        public CodePrintPosition CodePrintPosition { get; set; } = new CodePrintPosition();
    }

    public class CodeSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class CodeOffset
    {
        public double XVal { get; set; }
        public double YVal { get; set; }
    }

    /// <summary>
    /// コード印刷位置
    /// </summary>
    public class CodePrintPosition
    {
        public bool BottomLeft { get; set; }
        public bool BottomRight { get; set; }
        public bool TopLeft { get; set; }
        public bool TopRight { get; set; }
        public bool LeftTop { get; set; }
        public bool LeftBottom { get; set; }
        public bool RightTop { get; set; }
        public bool RightBottom { get; set; }
    }
}
