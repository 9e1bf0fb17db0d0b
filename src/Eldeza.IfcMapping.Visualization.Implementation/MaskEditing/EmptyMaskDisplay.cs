namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	/// <summary>
	/// The converter parameter that asks the mask converters to show an empty mask's hint text.
	/// </summary>
	internal enum EmptyMaskDisplay
	{
		/// <summary>
		/// An empty mask is shown as the hint of its default value.
		/// </summary>
		ValueHint,
	}
}
