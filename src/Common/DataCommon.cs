namespace OptiScoutSettingTool.Common
{
    /// <summary>
    /// Nothing reads these by name, so each member is only an integer.
    /// </summary>
    public enum SettingTAB
    {
        OutputSetting,
        Preference,
    }

    public enum Unit
    {
        Mm,
        Inch,
    }

    /// <summary>
    /// アプリモード
    /// </summary>
    public enum AppMode
    {
        /// <summary>
        /// Utility.GetAppMode matches its input to these member names, ignoring case, and returns
        /// Ost for any string that matches none.
        /// </summary>
        Ost,
    }

    /// <summary>
    /// カット条件キー
    /// </summary>
    public enum CutConditionKey
    {
        /// <summary>
        /// Utility.GetCutConditionKey matches text to these names, ignoring case, and falls back to
        /// SC, so renaming a member changes which strings parse.
        /// </summary>
        SC,
        L,
        C,
    }

    /// <summary>
    /// 色データ
    /// </summary>
    public enum ColorType
    {
        Black,
        Red,
        White,
        RGB,
    }

    /// <summary>
    /// Color Mode
    /// </summary>
    public enum ColorMode
    {
        RGB,
        CMYK,
        NamedColor,
        Gray
    }

    /// <summary>
    /// レジマ形状
    /// </summary>
    public enum RegisterMarkShape
    {
        None,
        Inside,
        Outside,
        NoMargin,
        Square,
        Circle,
    }

    /// <summary>
    /// 塗りつぶし形状
    /// </summary>
    public enum RegisterMarkFillAroundType
    {
        None,
        Square,
        Circle,
    }

    /// <summary>
    /// レジマ分割方向
    /// </summary>
    public enum RegisterMarkSplitDir
    {
        None,
        Virtical,
        Horizontal,
    }

    /// <summary>
    /// コード種類
    /// </summary>
    public enum CodeType
    {
        None,
        Barcode,
        QRcode,
    }

    /// <summary>
    /// レジマ種類
    /// </summary>
    public enum RegisterMarkMode
    {
        None,
        RL,
        Image,
        Condition
    }
}
