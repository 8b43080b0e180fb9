/*
 * Looks up display strings in the embedded AppResources string table for the current UI culture,
 * and falls back to the key itself when the table has no entry for it.
 */
using System.Resources;

namespace OptiScoutSettingTool.Translate
{
    /// <summary>
    /// 表示文字列の取得
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly ResourceManager _resourceManager =
            new ResourceManager("OptiScoutSettingTool.Resources.Strings.AppResources", typeof(LocalizationManager).Assembly);

        /// <summary>
        /// キーに対応する文字列を取得(文字列表にないキーはキーそのもの)
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>文字列</returns>
        public static string GetString(string key)
        {
            return _resourceManager.GetString(key) ?? key;
        }
    }
}
