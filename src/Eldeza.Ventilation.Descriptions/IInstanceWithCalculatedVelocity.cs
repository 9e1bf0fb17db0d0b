/*
 * Declares an instance view that gives the instance's calculated speed.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Descriptions
{
	/// <summary>
	/// The attribute marks this interface as a product instance description.
	/// </summary>
	[ProductInstanceDescription]
	public interface IInstanceWithCalculatedVelocity: IProductInstanceDescription
	{
		ICalculatedSpeed Speed{get;}
	}
}
