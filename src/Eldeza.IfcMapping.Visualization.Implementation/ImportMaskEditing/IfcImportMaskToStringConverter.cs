/*
 * Turns the import mask of a tree item into display content for a one-way WPF binding. An empty
 * mask becomes a watermark or empty text, depending on the target type and the converter
 * parameter. A non-empty mask is rebuilt from its split parts, with each dependency placeholder
 * replaced by that dependency's text or by an invalid-reference text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.ExpressionEditor.Visualization;
using Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
	internal sealed class IfcImportMaskToStringConverter : IValueConverter
	{
		public object Convert(
			object value,
			Type targetType,
			object? parameter,
			CultureInfo culture)
		{
			Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

			// Any value that is not an IfcImportMaskOfTreeItem, null included, displays as an
			// empty string.
			var maskOfTreeItem = value as IfcImportMaskOfTreeItem;

			if (maskOfTreeItem is null)
			{
				return string.Empty;
			}

			if (string.IsNullOrEmpty(maskOfTreeItem.Mask.Mask))
			{
				var watermark = Resources.Strings.IfcImportMaskDefaultValueWatermark;

				// A target type of object gets an italic TextBlock holding the watermark. A string
				// target gets the plain watermark only when the parameter is
				// EmptyMaskDisplay.DefaultValueHint, and gets empty text otherwise.
				return targetType == typeof(object)
					? new TextBlock { Text = watermark, FontStyle = FontStyles.Italic }
					: (parameter is EmptyMaskDisplay display && display == EmptyMaskDisplay.DefaultValueHint)
						? watermark
						: string.Empty;
			}
			else
			{
				return GetMaskDisplayText(maskOfTreeItem.Mask);
			}
		}

		/// <summary>
		/// Gets string representation of the mask.
		/// Unavailable placeholders for dependencies are replaced with error texts.
		/// </summary>
		/// <param name="mask">The mask.</param>
		/// <returns>String representation of the mask.</returns>
		private static string GetMaskDisplayText(
			Eldeza.IfcMapping.IfcMappingPropertyImportMask mask)
		{
			var stringBuilder = new StringBuilder();

			foreach (string part in DependencyFormatHelper.SplitExpression(mask.Mask))
			{
				if (!DependencyFormatHelper.IsDependencyPlaceholder(part))
				{ //Insert text substring. Insert it directly
					stringBuilder.Append(part);

					continue;
				}

				int dependencyIndex = 0;

				IfcImportMaskDependencySubstring substring;

				// The placeholder must parse and index an existing dependency. With two
				// dependencies, indices 0 and 1 resolve, while 2 or -1 fall through to the invalid
				// reference.
				if (DependencyFormatHelper.TryGetDependencyIndex(part, ref dependencyIndex)
					&& dependencyIndex >= 0 && dependencyIndex < mask.Dependencies.Count)
				{
					substring = new IfcImportMaskDependencySubstring(
											mask.Dependencies[dependencyIndex]);
				}
				else
				{
					substring = IfcImportMaskDependencySubstring.CreateInvalidReference();
				}

				stringBuilder.Append(substring.Text);
			}

			return stringBuilder.ToString();
		}

		public object ConvertBack(
			object value,
			Type targetType,
			object? parameter,
			CultureInfo culture)
		{
			// Only one-way binding is supported, so converting back always throws.
			throw new NotSupportedException();
		}
	}
}
