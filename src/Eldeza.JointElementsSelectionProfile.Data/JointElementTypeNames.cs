/*
 * Maps joint element types to display names. Any type missing from the map gets one shared
 * fallback name.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile.Data;

public sealed class JointElementTypeNames
{
	public JointElementTypeNames(ConstantDictionary<SelectionProfileJointElementType, string> namesByElementType, string unknownTypeName)
	{
		// A default dictionary and a null fallback are both rejected, so the fallback name that
		// GetTypeName returns for an unmapped type is never null.
		Guard.ThrowIf.Argument.IsStructNotInitialized(namesByElementType.IsValid, nameof(namesByElementType));
		Guard.ThrowIf.Argument.IsNull(unknownTypeName, nameof(unknownTypeName));
		
		_namesByElementType = namesByElementType;
		_unknownTypeName = unknownTypeName;
	}
	
	
	/// <summary>
	/// Holds no names, so every element type resolves to an empty string.
	/// </summary>
	public static readonly JointElementTypeNames Empty = new JointElementTypeNames(ConstantDictionary<SelectionProfileJointElementType, string>.Empty, String.Empty);
	

	/// <summary>
	/// The name of the element type, or the unknown type name for a type without one.
	/// </summary>
	public string GetTypeName(SelectionProfileJointElementType elementType)
		=> _namesByElementType.TryGetValue(elementType, out string? name) ? name : _unknownTypeName;
	

	private readonly ConstantDictionary<SelectionProfileJointElementType, string> _namesByElementType;
	private readonly string _unknownTypeName;
}
