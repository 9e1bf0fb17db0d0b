/*
 * Builds read-only displays of a mask. An empty mask gets a placeholder whose shape depends on the
 * binding's target type. Otherwise the mask becomes one line of text in which each dependency
 * placeholder is replaced by a caption.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal static class IfcMaskDisplayHelper
	{
		public static object GetEmptyMaskDisplay(string text, Type targetType, object parameter)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));
			Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

			// An object target gets an italic TextBlock; any other target gets the hint text only
			// when the parameter asks for ValueHint, and an empty string otherwise.
			if (targetType == typeof(object))
				return new TextBlock { Text = text, FontStyle = FontStyles.Italic };
			else if (parameter is EmptyMaskDisplay type && type == EmptyMaskDisplay.ValueHint)
				return text;

			return string.Empty;
		}

		public static string GetMaskDisplayText(string expression, Func<int, string> getDependencyCaption)
		{
			Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
			Guard.ThrowIf.Argument.IsNull(getDependencyCaption, nameof(getDependencyCaption));

			var result = new StringBuilder();
			foreach (var substring in DependencyFormatHelper.SplitExpression(expression))
			{
				if (!DependencyFormatHelper.IsDependencyPlaceholder(substring))
				{
					result.Append(substring);
					continue;
				}

				// An unreadable or negative index, or a null caption from the callback, falls back
				// to the not-found text; checking the upper bound is left to the callback.
				var caption = DependencyFormatHelper.TryGetDependencyIndex(substring, out var dependencyIndex) && dependencyIndex >= 0
					? getDependencyCaption(dependencyIndex)
					: null;
				result.Append(caption ?? IfcMaskDependencySubstring.CreateInvalidReference().Text);
			}

			// Line breaks become spaces so that a multi-line mask fits a single-line display.
			return result.ToString().ReplaceLineEndings(" ");
		}
	}
}
