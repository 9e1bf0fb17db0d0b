namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	/// <summary>
	/// What the check of an IFC mask's expression found.
	/// </summary>
	internal enum IfcMaskExpressionError
	{
		/// <summary>
		/// The mask is empty or compiles to the result type.
		/// </summary>
		None = 0,

		/// <summary>
		/// A dependency of the mask is missing or of an unknown type.
		/// </summary>
		InvalidDependency,

		/// <summary>
		/// The mask does not compile to the result type.
		/// </summary>
		NotCompiled,
	}
}
