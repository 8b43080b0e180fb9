/*
 * Maps a shape item to a bool that is true only for Outside and Inside. Any other shape, null, or
 * a non-RegisterMarkShapeData value gives false. Writing back throws.
 */
using OptiScoutSettingTool.Common;
using System.Globalization;

namespace OptiScoutSettingTool.ViewModel
{
    public class RegisterMarkEnableConverter2 : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RegisterMarkShapeData data)
            {
                return data.Value == RegisterMarkShape.Outside ||
                    data.Value == RegisterMarkShape.Inside;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
