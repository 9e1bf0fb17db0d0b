/*
 * One-way WPF converter that turns an export mask paired with its tree item into display text,
 * showing the main dependency by its caption and an empty mask as the default-value watermark.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
internal sealed class IfcExportMaskToStringConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		targetType.ThrowIfNull("targetType");
		// Any other value, including null, shows as an empty string.
		if (!(value is IfcExportMaskOfTreeItem ifcExportMaskOfTreeItem)) {
			return string.Empty;
		}
		if (string.IsNullOrEmpty(ifcExportMaskOfTreeItem.Mask.Mask)) {
			return IfcMaskDisplayHelper.GetEmptyMaskDisplay(Eldeza.IfcMapping.Visualization.Resources.Strings.IfcMaskDefaultValueWatermark, targetType, parameter);
		}
		Eldeza.IfcMapping.IfcMappingPropertyExportMask mask = ifcExportMaskOfTreeItem.Mask;
		IfcExportMaskEditorContext context = ifcExportMaskOfTreeItem.TreeItem.CreateExportMaskEditorContext();
		// The helper asks for a caption by dependency index. Only an index inside the list whose
		// dependency equals the main dependency gets one; for example, index 1 of a one-element
		// list returns null.
		return IfcMaskDisplayHelper.GetMaskDisplayText(mask.Mask, delegate(int index) {
			if (index >= mask.Dependencies.Count || !mask.Dependencies[index].Equals(context.MainDependency)) {
				return null;
			}
			return IfcExportMaskDependency.GetCaption(context);
		});
	}

	/// <summary>
	/// Only display is supported; converting back always throws.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		throw new NotSupportedException();
	}
}
