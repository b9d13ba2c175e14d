/*
 * Shortens the first of two texts with trailing dots so that both texts, measured in the same font
 * and size, plus the left and right margin fit the available width. It measures each text with
 * FormattedText, and only when the sum is too wide does it search downward through shorter
 * prefixes for one that fits beside the dots. Missing inputs or a non-finite width leave the
 * target unchanged through Binding.DoNothing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CommonRegister.Converters
{
    public class UserEmailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return Binding.DoNothing;
            }


            // Order of values: first text, second text, margin Thickness, FontFamily, font size,
            // foreground Brush, available width.
            if (values.Length != 7)
            {
                return Binding.DoNothing;
            }

            if (values[0] == null || values[1] == null)
            {
                return Binding.DoNothing;
            }
            string str = values[0].ToString();
            var value2 = values[1].ToString();
            double horizontalInterval = ((Thickness)values[2]).Left + ((Thickness)values[2]).Right;
            FontFamily fontFamily = values[3] as FontFamily;
            double fontSize = (double)values[4];
            Brush foreground = values[5] as Brush;
            double width = (double)values[6];

            if (double.IsInfinity(width) || double.IsNaN(width))
            {
                return Binding.DoNothing;
            }

            double value1Width = new FormattedText(str, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, foreground).WidthIncludingTrailingWhitespace;
            double value2Width = new FormattedText(value2, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, foreground).WidthIncludingTrailingWhitespace;

            if ((value1Width + value2Width + horizontalInterval) > width)
            {
                double dotsWidth = new FormattedText("‧‧‧", CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, Brushes.Black).WidthIncludingTrailingWhitespace;
                // Starting at Length - 2, the first candidate already drops two characters; for
                // example "abcdef" tries "abcd", then "abc", and so on. If no prefix fits, or the
                // text has fewer than two characters, the text is returned untruncated.
                for (int i = str.Length - 2; i >= 0; i--)
                {
                    double w = new FormattedText(str.Substring(0, i), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, Brushes.Black).WidthIncludingTrailingWhitespace;
                    if (w + dotsWidth + value2Width + horizontalInterval <= width)
                    {
                        str = str.Substring(0, i) + "‧‧‧";
                        break;
                    }
                }
            }

            return str;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
