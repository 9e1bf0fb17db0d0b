/*
 * Plain-text piece of a mask, written unchanged through IfcMaskReferenceBuilder; null text is
 * rejected.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class IfcMaskTextSubstring : TextExpressionSubstring<IfcMaskReferenceBuilder>, IIfcMaskSubstring
	{
		public IfcMaskTextSubstring(string text)
			: base(text)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));
		}
	}
}
