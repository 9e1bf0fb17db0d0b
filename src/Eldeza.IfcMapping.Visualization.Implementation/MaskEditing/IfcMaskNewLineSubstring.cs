/*
 * Line-break piece of a mask, written through IfcMaskReferenceBuilder; its behaviour comes from
 * the base class.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class IfcMaskNewLineSubstring : NewLineExpressionSubstring<IfcMaskReferenceBuilder>, IIfcMaskSubstring
	{
	}
}
