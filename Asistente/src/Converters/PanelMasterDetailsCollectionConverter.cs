/*
 * Merges the values of a multi-binding into a single flat list: null values are skipped,
 * enumerable values contribute their items one level deep, and other values are added as they are.
 * For example, [panel, [d1, d2], null] becomes [panel, d1, d2].
 */
namespace Asistente.Converters
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Data;

	public class PanelMasterDetailsCollectionConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			var list = values.ToList();
			var newList = new List<object>();
			foreach (var val in list)
			{
				if (val != null) 
				{
					// A string is also IEnumerable, so it contributes its characters rather than
					// itself.
					if (typeof(IEnumerable).IsAssignableFrom(val.GetType()))
					{
						var toAdd = ((IEnumerable) val).GetEnumerator();
						while (toAdd.MoveNext())
						{
							newList.Add(toAdd.Current);
						}
					}
					else
					{
						newList.Add(val);
					}
				}
			}
			return newList;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// The merged list cannot be split back into the bound sources.
			throw new NotSupportedException();
		}
	}
}
