/*
 * Gives the path of the preferences JSON file and the limits used by the numeric input checks. The
 * path is static and built anew on each read. The limits are instance properties, so callers need
 * a Const object, and each object works out its limits once, when it is built.
 */
using System.IO;

namespace OptiScoutSettingTool.Common
{
    /// <summary>
    /// 定数
    /// </summary>
    internal class Const
    {
        /// <summary>
        /// アプリケーション設定ファイル
        /// </summary>
        public static string APP_SETTING_FILE
        {
            get
            {
                // The folder comes from Utility.GetSettingDir each time the property is read, so
                // the path follows that folder as it is at that moment.
                return Path.Combine(Utility.GetSettingDir(), "PreferenseSetting.json");
            }
        }

        // 入力範囲(inch)：各入力チェックのmm範囲をinchに換算
        public double COPY_SPACE_INCH_MIN { get; } = Utility.ConvMmToInch(0);
        /// <summary>
        /// The millimetre figures in these initializers are the source values; the inch bounds are
        /// whatever Utility.ConvMmToInch returns for them.
        /// </summary>
        public double COPY_SPACE_INCH_MAX { get; } = Utility.ConvMmToInch(1000);
        public double REGISTER_MARK_SIZE_INCH_MIN { get; } = Utility.ConvMmToInch(4);
        public double REGISTER_MARK_SIZE_INCH_MAX { get; } = Utility.ConvMmToInch(40);
        public double REGISTER_MARK_WIDTH_INCH_MIN { get; } = Utility.ConvMmToInch(0.3);
        public double REGISTER_MARK_WIDTH_INCH_MAX { get; } = Utility.ConvMmToInch(2);
        public double REGISTER_MARK_OFFSET_INCH_MIN { get; } = Utility.ConvMmToInch(0);
        public double REGISTER_MARK_OFFSET_INCH_MAX { get; } = Utility.ConvMmToInch(40);
        public double REGISTER_MARK_ADD_TERM_INCH_MIN { get; } = Utility.ConvMmToInch(0);
        /// <summary>
        /// Code size and code offset share the same 10 to 50 mm span, while the code print offset
        /// allows 0 to 50 mm.
        /// </summary>
        public double CODE_SIZE_INCH_MIN { get; } = Utility.ConvMmToInch(10);
        public double CODE_SIZE_INCH_MAX { get; } = Utility.ConvMmToInch(50);
        public double CODE_OFFSET_INCH_MIN { get; } = Utility.ConvMmToInch(10);
        public double CODE_OFFSET_INCH_MAX { get; } = Utility.ConvMmToInch(50);
        public double CODE_PRINT_OFFSET_INCH_MIN { get; } = Utility.ConvMmToInch(0);
        public double CODE_PRINT_OFFSET_INCH_MAX { get; } = Utility.ConvMmToInch(50);
    }
}
