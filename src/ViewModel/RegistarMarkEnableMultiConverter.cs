/*
 * Reduces a MAUI multi-binding of a shape item and a split-direction item to one bool. The result
 * is true only when both items are present and neither value is None. Writing back throws.
 */
using OptiScoutSettingTool.Common;
using System.Globalization;

namespace OptiScoutSettingTool.ViewModel
{
    public class RegistarMarkEnableMultiConverter : Microsoft.Maui.Controls.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must put the shape at index 0 and the split direction at index 1.
            // Because `as` yields null on a type mismatch, a swapped order makes the result false.
            var shape = values[0] as RegisterMarkShapeData;
            var splitDir = values[1] as RegisterMarkSplitDirData;
            // A null value or an item of another type falls through to false.
            if(shape != null && splitDir != null)
            {
                if (shape.Value == RegisterMarkShape.None)
                {
                    return false;
                }
                else if(splitDir.Value == RegisterMarkSplitDir.None)
                {
                    return false;
                }
                // For example, shape Inside with any split direction other than None reaches here.
                return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
