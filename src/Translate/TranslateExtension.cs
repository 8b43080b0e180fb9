/*
 * XAML markup extension that resolves Key through LocalizationManager when the XAML is loaded, so
 * the text is not refreshed if the culture changes later.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace OptiScoutSettingTool.Translate
{
    /// <summary>
    /// XAMLの表示文字列 {local:Translate Key=...}
    /// </summary>
    [ContentProperty(nameof(Key))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        /// <summary>
        /// 文字列表のキー
        /// </summary>
        public string Key { get; set; } = string.Empty;

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return LocalizationManager.GetString(Key);
        }

        /// <summary>
        /// Non-generic member required by IMarkupExtension; it forwards to the typed method.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
