using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Repeater;

/// <summary>
/// Places a repeater instance on an axis: the begin offset on its axis family and the repeated product's transformation
/// on its repeat-along-axis parameters.
/// </summary>
public interface IConcurrentRepeaterConfigurator
{
	/// <summary>
	/// Sets the repeater instance's begin offset and transformation from the repeated product's placement on the axis.
	/// </summary>
	void SetupRepeaterTransformation(IFamilyComposition repeatingProduct, TransformationMatrix productTransformation,
		IAxis productAxis, IProductInstance repeaterInstance);
}
