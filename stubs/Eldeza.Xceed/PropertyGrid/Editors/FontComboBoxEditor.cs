// Stands in for FontComboBoxEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Offers the system font families, or the named weights, styles or stretches.
    /// </summary>
    public class FontComboBoxEditor : ComboBoxEditor
    {
        protected override IEnumerable? CreateItemsSource(Type propertyType)
        {
            if (propertyType == typeof(FontFamily))
            {
                return Fonts.SystemFontFamilies.OrderBy(f => f.Source).ToList();
            }

            var namedValues = propertyType == typeof(FontWeight) ? typeof(FontWeights)
                : propertyType == typeof(FontStyle) ? typeof(FontStyles)
                : propertyType == typeof(FontStretch) ? typeof(FontStretches)
                : null;
            return namedValues?.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => p.GetValue(null))
                .Distinct()
                .ToList();
        }
    }
}
