/*
 * Supplies the mask-specific new-line and text substrings that the base paragraph converter
 * creates from editor content. It is registered per request with the project lifetime tag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class IfcMaskParagraphConverter : ExpressionParagraphConverterBase<IIfcMaskSubstring>
	{
		protected override IIfcMaskSubstring CreateNewLineSubstring()
		{
			return new IfcMaskNewLineSubstring();
		}

		protected override IIfcMaskSubstring CreateTextSubstring(string text)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));

			return new IfcMaskTextSubstring(text);
		}
	}
}
