namespace OptiScoutSettingTool.Common
{
    /// <summary>
    /// 単位の表示
    /// </summary>
    public static class UnitEnum
    {
        /// <summary>
        /// 単位の表示文字列
        /// </summary>
        /// <param name="unit">単位</param>
        /// <returns>表示文字列</returns>
        public static string ToStr(Unit unit)
        {
            return unit == Unit.Inch ? "inch" : "mm";
        }
    }
}
