/*
 * Converts between the stored mask form, which is expression text with indexed placeholders plus a
 * dependency list, and the editor's list of substrings. SplitToSubstrings makes a dependency
 * substring for each valid placeholder, an invalid-reference substring for an unreadable or
 * out-of-range index, and a text substring for everything else. BuildMask feeds the substrings
 * back through an IfcMaskReferenceBuilder to rebuild the expression and reports whether any
 * substring carried an error.
 */
using System;

using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class ConcurrentIfcMaskRepresentationConverter
	{
		public ConstantList<IIfcMaskSubstring> SplitToSubstrings(IfcMaskEditorContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));

			var substrings = ConstantList.CreateBuilder<IIfcMaskSubstring>(0);
			foreach (var substring in DependencyFormatHelper.SplitExpression(context.Expression))
			{
				if (DependencyFormatHelper.IsDependencyPlaceholder(substring))
				{
					// Bad indexes, such as 3 with 2 dependencies, are kept as error substrings
					// rather than dropped, so the editor still shows them.
					if (!DependencyFormatHelper.TryGetDependencyIndex(substring, out var dependencyIndex) || dependencyIndex < 0 || dependencyIndex >= context.Dependencies.Count)
						substrings.Add(IfcMaskDependencySubstring.CreateInvalidReference());
					else
						substrings.Add(new IfcMaskDependencySubstring(context.Dependencies[dependencyIndex]));
				}
				else
					substrings.Add(new IfcMaskTextSubstring(substring));
			}

			return substrings.MoveToConstant();
		}

		public IfcMaskEditorContext BuildMask(ConstantList<IIfcMaskSubstring> substrings, ConstantList<IfcMaskDependency> dependencies, out bool hasErrors)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(substrings.IsValid, nameof(substrings));
			Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));

			var referenceBuilder = new IfcMaskReferenceBuilder(dependencies);
			hasErrors = false;
			foreach (var substring in substrings)
			{
				// The error flag is accumulated while every substring is still appended, so the
				// rebuilt expression is complete even when errors are reported.
				hasErrors |= substring.HasError;
				substring.AddReferenceAndPlaceholder(referenceBuilder);
			}

			// The given dependency list is paired unchanged with the rebuilt expression.
			return new IfcMaskEditorContext(referenceBuilder.BuildExpression(), dependencies);
		}
	}
}
