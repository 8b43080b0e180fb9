/*
 * Picks label text for a size field from the shape item's value: the diameter text for round-type
 * shapes and the size text otherwise. A null or foreign value yields an empty string. Writing back
 * throws.
 */
using OptiScoutSettingTool.Common;
using System.Globalization;

namespace OptiScoutSettingTool.ViewModel
{
    public class RegisterMarkSizeItemNameConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty unless the value is RegisterMarkShapeData, so a missing selection shows
            // no label.
            string text = string.Empty;
            if (value is RegisterMarkShapeData data)
            {
                // Inside, Outside and Circle share the diameter text; every other shape, including
                // None, takes the default branch.
                switch(data.Value)
                {
                    case RegisterMarkShape.Inside:
                    case RegisterMarkShape.Outside:
                    case RegisterMarkShape.Circle:
                        text = Resouce.RegisterMarkDiameter;
                        break;
                    default:
                        text = Resouce.RegisterMarkSize;
                        break;
                }
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
