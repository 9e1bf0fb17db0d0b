/*
 * Declares an instance view that gives the instance's velocity-based colour.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductInstanceDescription]
	public interface IVentilationProductInstanceWithColor: IProductInstanceDescription
	{
		/// <summary>
		/// The colour is nullable, so a reader must handle an instance that has none.
		/// </summary>
		IColorByVelocity? Color{get;}
	}
}
