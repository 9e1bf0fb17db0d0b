using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	/// <summary>
	/// A piece of an IFC mask's text in the mask editor (text, line break or dependency), written
	/// back into the mask through the mask's reference builder.
	/// </summary>
	internal interface IIfcMaskSubstring : IExpressionSubstring<IfcMaskReferenceBuilder>
	{
	}
}
