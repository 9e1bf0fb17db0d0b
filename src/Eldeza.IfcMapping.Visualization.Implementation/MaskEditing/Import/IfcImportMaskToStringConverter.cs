/*
 * Converts an IfcImportMaskOfTreeItem into display text for WPF bindings. Any other value gives an
 * empty string. An empty mask text shows the default-value watermark, and any other mask text is
 * rendered with dependency captions looked up by index.
 */
using Eldeza.IfcMapping.Visualization.Resources;
using Prisarix.Common.Guard;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

internal sealed class IfcImportMaskToStringConverter : IValueConverter
{
    public object Convert(object value, Type? targetType, object? parameter, CultureInfo culture)
    {
        // targetType is checked before the value's type, so a null target type throws even for
        // values that would give an empty string.
        Guard.ThrowIf.Argument.IsNull(targetType, "targetType");

        if (value is not IfcImportMaskOfTreeItem treeItemMask)
        {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(treeItemMask.Mask.Mask))
        {
            return IfcMaskDisplayHelper.GetEmptyMaskDisplay(Strings.IfcMaskDefaultValueWatermark, targetType, parameter);
        }

        var mask = treeItemMask.Mask;

        // Returns null for indices past the dependency list and leaves it to the helper to show a
        // missing caption; with two dependencies, index 2 gives null.
        string? GetDependencyCaption(int index)
        {
            if (index >= mask.Dependencies.Count)
            {
                return null;
            }

            var dependency = IfcImportMaskDependency.Create(mask.Dependencies[index]);

            return dependency.Caption;
        }

        return IfcMaskDisplayHelper.GetMaskDisplayText(mask.Mask, GetDependencyCaption);
    }
   
    /// <summary>
    /// Only one-way conversion is supported.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
