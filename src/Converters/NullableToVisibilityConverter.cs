/*
 * Maps a bound value to a Visibility for one-way bindings, counting a value as present when it is
 * non-null and its ToString is non-empty; the string parameter chooses the state each case gets.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    public class NullableToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var param = parameter as string;
            Visibility result = Visibility.Visible;
            // Inverse collapses present values; Hidden hides absent ones instead of collapsing
            // them; both combined spellings hide present values; any other parameter, null
            // included, shows present values and collapses absent ones, so an empty string yields
            // Collapsed.
            switch (param)
            {
                case "Inverse":
                    result = (value != null && !string.IsNullOrEmpty(value.ToString())) ? Visibility.Collapsed : Visibility.Visible;
                    break;
                case "Hidden":
                    result = (value != null && !string.IsNullOrEmpty(value.ToString())) ? Visibility.Visible : Visibility.Hidden;
                    break;
                case "HiddenAndInverse":
                case "InverseAndHidden":
                    result = (value != null && !string.IsNullOrEmpty(value.ToString())) ? Visibility.Hidden : Visibility.Visible;
                    break;
                default:
                    result = (value != null && !string.IsNullOrEmpty(value.ToString())) ? Visibility.Visible : Visibility.Collapsed;
                    break;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
