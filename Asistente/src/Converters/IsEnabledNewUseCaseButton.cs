/*
 * Decides whether the new-use-case button is enabled from three bound values: a bool, a
 * UseCasePattern and a second bool.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Asistente.Model.Representation;

namespace Asistente.Converters
{
    public class IsEnabledNewUseCaseButton : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)values[0])
            {
                UseCasePattern pattern = (UseCasePattern)values[1];
                // For these five patterns the third value must also be true; any other pattern
                // enables the button once the first value is true. For example, true, View, false
                // gives false.
                if (pattern.Equals(UseCasePattern.New) || pattern.Equals(UseCasePattern.Update) || pattern.Equals(UseCasePattern.PhysicalDelete) || pattern.Equals(UseCasePattern.LogicDelete) || pattern.Equals(UseCasePattern.View))
                {
                    if ((bool)values[2])
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return false;
            }
            return false;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
